/*
 * Instruction creation contract: a model, the response as text, a create action and an event for
 * instruction token changes.
 */
using System;

namespace Melrotra.EdcServer.TestClient.ServiceClient.InstructionCreation
{
  public interface INewInstructionViewModel
  {
    event EventHandler<InstructionTokenChangedEventArgs> InstructionTokenChanged;
    NewInstructionModel NewInstruction { get; set; }
    string ResponseAsOneText { get; }
    void CreateNewInstruction();
  }
}
