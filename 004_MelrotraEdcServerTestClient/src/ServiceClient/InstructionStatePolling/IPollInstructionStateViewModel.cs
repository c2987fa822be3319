/*
 * Instruction state polling contract: a model, the response as text, a poll action and an event
 * for file token changes.
 */
using System;

namespace Melrotra.EdcServer.TestClient.ServiceClient.InstructionStatePolling
{
  public interface IPollInstructionStateViewModel
  {
    event EventHandler<FileTokenChangedEventArgs> FileTokenChanged;
    InstructionStateModel InstructionState { get; set; }
    string ResponseAsOneText { get; }
    void PollInstructionState();
  }
}
