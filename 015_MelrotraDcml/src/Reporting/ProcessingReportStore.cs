/*
 * Accumulates processing events from concurrent publishers: instruction events go into one list,
 * and statement events go into one list per statement metadata. Each list is changed and copied
 * only under its own lock. GetReport copies every list into a new ProcessingReport, so events
 * added later do not change a report already returned.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Melrotra.Documents;
using Melrotra.Documents.Reporting;

namespace Melrotra.Dcml.Reporting
{
    public class ProcessingReportStore
    {
        private readonly List<IInstructionProcessingEvent> instructionProcessingEvents;
        /// <summary>
        /// Grouping relies on StatementMetadata equality, so events with equal metadata share one
        /// list.
        /// </summary>
        private readonly ConcurrentDictionary<StatementMetadata, List<IStatementProcessingEvent>> statementProcessingEvents;

        public ProcessingReportStore()
        {
            instructionProcessingEvents = new List<IInstructionProcessingEvent>();
            statementProcessingEvents = new ConcurrentDictionary<StatementMetadata, List<IStatementProcessingEvent>>();
        }

        public virtual ProcessingReport GetReport()
        {
            // Dictionary enumeration order is not defined, so Document sections may come out in
            // any order.
            return new ProcessingReport(CopyLocked(instructionProcessingEvents),
                statementProcessingEvents.Select(x => new StatementProcessingReport(x.Key, CopyLocked(x.Value))).ToList());
        }

        private static List<T> CopyLocked<T>(List<T> list)
        {
            // Copying under the same lock the adders take keeps a list from being read partway
            // through an Add.
            lock (list)
            {
                return list.ToList();
            }
        }

        public virtual void AddStatementProcessingEvent(StatementMetadata metadata, IStatementProcessingEvent statementProcessingEvent)
        {
            // GetOrAdd makes the lookup thread-safe; the returned list itself is added to
            // under its own lock.
            var events = statementProcessingEvents.GetOrAdd(metadata, _ => new List<IStatementProcessingEvent>());
            lock (events)
            {
                events.Add(statementProcessingEvent);
            }
        }

        public virtual void AddInstructionProcessingEvent(IInstructionProcessingEvent processingEvent)
        {
            // Appends to a plain List under its lock.
            lock (instructionProcessingEvents)
            {
                instructionProcessingEvents.Add(processingEvent);
            }
        }
    }
}
