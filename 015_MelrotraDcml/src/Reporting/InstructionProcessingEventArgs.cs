/*
 * Carries one instruction processing event together with the metadata of its instruction; both are
 * set in the constructor and cannot be reassigned from outside the class.
 */
using System;
using Melrotra.Documents;

namespace Melrotra.Dcml.Reporting
{
    public class InstructionProcessingEventArgs : EventArgs
    {
        public InstructionProcessingEventArgs(InstructionMetadata instructionMetadata, IInstructionProcessingEvent instructionProcessingEvent)
        {
            Metadata = instructionMetadata;
            Event = instructionProcessingEvent;
        }
        public InstructionMetadata Metadata { get; private set; }
        public IInstructionProcessingEvent Event { get; private set; }
    }
}
