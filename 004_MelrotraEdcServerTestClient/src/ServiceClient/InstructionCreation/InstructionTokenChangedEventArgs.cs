/*
 * Carries the instruction token given to the constructor, and the private setter keeps it fixed
 * afterwards.
 */
namespace Melrotra.EdcServer.TestClient.ServiceClient.InstructionCreation
{
  using System;

  public class InstructionTokenChangedEventArgs : EventArgs
  {
    public InstructionTokenChangedEventArgs(string latestInstructionToken)
    {
      this.LatestInstructionToken = latestInstructionToken;
    }

    public string LatestInstructionToken { get; private set; }
  }
}
