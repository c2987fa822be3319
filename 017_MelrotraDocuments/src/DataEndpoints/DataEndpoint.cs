/*
 * Defines the base shape of a data endpoint, which is an identifier plus a Source, and a reporting
 * event that pairs an endpoint identifier with one of three fixed states. The updating step builds
 * the Error event from an endpoint's identifier when updating that endpoint fails.
 */
namespace Melrotra.Documents.DataEndpoints
{
    public class DataEndpointProcessingEvent<TDataEndpoint, TDataEndpointIdentifier> :
        Reporting.IStatementProcessingEvent
        where TDataEndpoint : DataEndpoint<TDataEndpointIdentifier>
        where TDataEndpointIdentifier : DataEndpointIdentifier
    {
        /// <summary>
        /// Private, so instances come only from the three factories below, which keeps State to the
        /// literals Ok, Warning or Error.
        /// </summary>
        private DataEndpointProcessingEvent(TDataEndpointIdentifier identifier, string state)
        {
            Identifier = identifier;
            State = state;
        }

        public TDataEndpointIdentifier Identifier { get; private set; }

        public string State { get; private set; }
  
        public static Reporting.IStatementProcessingEvent CreateOk(TDataEndpointIdentifier identifier)
        {
            return new DataEndpointProcessingEvent<TDataEndpoint, TDataEndpointIdentifier>(identifier, "Ok");
        }
  
        public static Reporting.IStatementProcessingEvent CreateWarning(TDataEndpointIdentifier identifier)
        {
            return new DataEndpointProcessingEvent<TDataEndpoint, TDataEndpointIdentifier>(identifier, "Warning");
        }
  
        public static Reporting.IStatementProcessingEvent CreateError(TDataEndpointIdentifier identifier)
        {
            return new DataEndpointProcessingEvent<TDataEndpoint, TDataEndpointIdentifier>(identifier, "Error");
        }
    }

    public class DataEndpoint<TDataEndpointIdentifier>
        where TDataEndpointIdentifier : DataEndpointIdentifier
    {
        /// <summary>
        /// Protected, so only subclasses such as Media or SharePointMetadata build endpoints, each
        /// wrapping its name in an identifier.
        /// </summary>
        protected DataEndpoint(TDataEndpointIdentifier identifier, Source source)
        {
            Identifier = identifier;
            Source = source;
        }

        public TDataEndpointIdentifier Identifier { get; private set; }

        public Source Source { get; private set; }
    }
}
