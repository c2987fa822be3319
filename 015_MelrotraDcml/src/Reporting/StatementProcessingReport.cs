/*
 * Pairs a statement's metadata with the processing events raised for it; both are assigned in the
 * constructor, and the private setters keep them from being reassigned outside the class.
 */
using System.Collections.Generic;
using Melrotra.Documents;
using Melrotra.Documents.Reporting;

namespace Melrotra.Dcml.Reporting
{
    public class StatementProcessingReport
    {
        public StatementProcessingReport(StatementMetadata statementMetadata, IReadOnlyCollection<IStatementProcessingEvent> statementProcessingEvents)
        {
            StatementMetadata = statementMetadata;
            StatementProcessingEvents = statementProcessingEvents;
        }
        public StatementMetadata StatementMetadata { get; private set; }
        public IReadOnlyCollection<IStatementProcessingEvent> StatementProcessingEvents { get; private set; }
    }
}
