using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Melrotra.Documents;
using Melrotra.Documents.Reporting;

namespace Melrotra.Dcml.Reporting
{
    /// <summary>
    /// Holds events in memory until a report is requested; nothing is ever removed.
    /// </summary>
    public class ProcessingReportStore
    {
        private readonly List<IInstructionProcessingEvent> instructionProcessingEvents;
        /// <summary>
        /// Keyed by statement metadata, so events for equal metadata share one list and become one
        /// document entry.
        /// </summary>
        private readonly ConcurrentDictionary<StatementMetadata, List<IStatementProcessingEvent>> statementProcessingEvents;

        public ProcessingReportStore()
        {
            instructionProcessingEvents = new List<IInstructionProcessingEvent>();
            statementProcessingEvents = new ConcurrentDictionary<StatementMetadata, List<IStatementProcessingEvent>>();
        }

        /// <summary>
        /// Copies each list so the report does not change if events keep arriving afterwards.
        /// </summary>
        public virtual ProcessingReport GetReport()
        {
            return new ProcessingReport(instructionProcessingEvents.ToList(),
                statementProcessingEvents.Select(x => new StatementProcessingReport(x.Key, x.Value.ToList())).ToList());
        }

        public virtual void AddStatementProcessingEvent(StatementMetadata metadata, IStatementProcessingEvent statementProcessingEvent)
        {
            // GetOrAdd makes the lookup thread-safe, but the returned list itself is added to
            // without a lock.
            statementProcessingEvents.GetOrAdd(metadata, _ => new List<IStatementProcessingEvent>())
                .Add(statementProcessingEvent);
        }

        public virtual void AddInstructionProcessingEvent(IInstructionProcessingEvent processingEvent)
        {
            // Appends to a plain List with no locking.
            instructionProcessingEvents.Add(processingEvent);
        }
    }
}
