/*
 * Event arguments that pair a statement's metadata with the processing event raised for it. Both
 * are fixed at construction for handlers to read.
 */
using System;

namespace Melrotra.Documents.Reporting
{
    public class StatementProcessingEventArgs : EventArgs
    {
        public StatementProcessingEventArgs(StatementMetadata statementMetadata, IStatementProcessingEvent statementProcessingEvent)
        {
            Event = statementProcessingEvent;
            Metadata = statementMetadata;
        }

        public StatementMetadata Metadata { get; private set; }
        public IStatementProcessingEvent Event { get; private set; }
    }
}
