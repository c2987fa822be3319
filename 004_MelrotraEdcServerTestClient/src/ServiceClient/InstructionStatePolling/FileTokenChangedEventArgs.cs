namespace Melrotra.EdcServer.TestClient.ServiceClient.InstructionStatePolling
{
  using System;

  /// <summary>
  /// Carries one file token from a polled instruction to NewFileToken subscribers.
  /// </summary>
  public class FileTokenChangedEventArgs : EventArgs
  {
    public FileTokenChangedEventArgs(string fileToken)
    {
      this.FileToken = fileToken;
    }

    public string FileToken { get; private set; }
  }
}
