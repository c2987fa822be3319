/*
 * Reports the outcome of loading one smart content as a statement processing event, made up of the
 * content id plus a state of Ok, Warning or Error. The constructor is private, so instances come
 * only from the three factory methods.
 */
using Melrotra.Documents.Reporting;

namespace Melrotra.Documents.SmartContents
{
    public class SmartContentLoadingProcessingEvent : IStatementProcessingEvent
    {
        private SmartContentLoadingProcessingEvent(string id, string state)
        {
            this.Id = id;
            this.State = state;
        }

        public string Id { get; private set; }

        public string State { get; private set; }

        public static IStatementProcessingEvent CreateOk(string id)
        {
            return new SmartContentLoadingProcessingEvent(id, "Ok");
        }

        public static IStatementProcessingEvent CreateWarning(string id)
        {
            return new SmartContentLoadingProcessingEvent(id, "Warning");
        }

        public static IStatementProcessingEvent CreateError(string id)
        {
            return new SmartContentLoadingProcessingEvent(id, "Error");
        }
    }
}
