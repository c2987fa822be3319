using Melrotra.Documents.Reporting;

namespace Melrotra.Dcml.Reporting
{
    /// <summary>
    /// An event that happened while processing the instruction as a whole, outside any statement.
    /// </summary>
    public interface IInstructionProcessingEvent : IProcessingEvent
    {
    }
}
