/*
 * Records the outcome of loading one source as a processing event: the constructor is private, so
 * instances come only from CreateOk or CreateError, which fix State to "Ok" or "Error"
 * respectively.
 */
using Melrotra.Documents.Reporting;

namespace Melrotra.Documents.Loading
{
    public class SourceLoadedProcessingEvent : IStatementProcessingEvent
    {
        private SourceLoadedProcessingEvent(string source, string state)
        {
            Source = source;
            State = state;
        }

        public string Source { get; private set; }

        public string State { get; private set; }

        public static IStatementProcessingEvent CreateOk(string source)
        {
            return new SourceLoadedProcessingEvent(source, "Ok");
        }

        public static IStatementProcessingEvent CreateError(string source)
        {
            return new SourceLoadedProcessingEvent(source, "Error");
        }
    }
}
