/*
 * Holds the outcome of a processing run: the instruction-level events and a collection of
 * statement reports, both assigned in the constructor and not reassignable from outside the class.
 */
using System.Collections.Generic;

namespace Melrotra.Dcml.Reporting
{
    public class ProcessingReport
    {
        public ProcessingReport(IReadOnlyCollection<IInstructionProcessingEvent> instructionProcessingEvents, IReadOnlyCollection<StatementProcessingReport> statementProcessingReports)
        {
            InstructionProcessingEvents = instructionProcessingEvents;
            StatementProcessingReports = statementProcessingReports;
        }
        public IReadOnlyCollection<IInstructionProcessingEvent> InstructionProcessingEvents { get; private set; }
        public IReadOnlyCollection<StatementProcessingReport> StatementProcessingReports { get; private set; }
    }
}
