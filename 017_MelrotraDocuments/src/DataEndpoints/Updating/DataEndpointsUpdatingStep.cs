/*
 * Pushes the sources of one endpoint type from a statement into the document through a modifier,
 * one endpoint at a time. When an endpoint fails, the failure is logged as a warning, reported as
 * an Error processing event tagged with the statement's metadata, and published as an exception on
 * the event broker. The loop then moves on to the next endpoint. Successful updates raise no
 * event.
 */
using Melrotra.Documents.Instruction;
using Melrotra.Logging;
using Melrotra.Documents.Reporting;
using Appccelerate.EventBroker;
using Appccelerate.Events;
using System;
using System.Globalization;

namespace Melrotra.Documents.DataEndpoints.Updating
{
    public class DataEndpointsUpdatingStep<TDataEndpoint, TDataEndpointIdentifier, TDataEndpointModifier> :
        Updating.IDataEndpointsUpdatingStep
            where TDataEndpoint : DataEndpoint<TDataEndpointIdentifier>
            where TDataEndpointIdentifier : DataEndpointIdentifier
            where TDataEndpointModifier : IDataEndpointModifier<TDataEndpointIdentifier>
    {
        private readonly TDataEndpointModifier dataEndpointModifier;
        private readonly StatementMetadata statementMetadata;
        private readonly ILogger logger;

        /// <summary>
        /// Both events start with an empty handler, so raising them never hits a null delegate,
        /// even when nothing has subscribed.
        /// </summary>
        [EventPublication("topic://ProcessingErrorOccurred")]
        public event EventHandler<EventArgs<Exception>> ProcessingErrorOccurred = (sender, args) => { };

        [EventPublication("topic://StatementProcessingEventOccurred")]
        public event EventHandler<StatementProcessingEventArgs> StatementProcessingEventOccurred = (sender, args) => { };

        public DataEndpointsUpdatingStep(
            TDataEndpointModifier dataEndpointModifier,
            StatementMetadata statementMetadata,
            ILogger logger)
        {
            this.dataEndpointModifier = dataEndpointModifier;
            this.statementMetadata = statementMetadata;
            this.logger = logger;
        }

        public void Update(IStatement statement)
        {
            foreach (var dataEndpoint in statement.GetDataEndpoints<TDataEndpoint>())
            {
                // The try sits inside the loop, so one failing endpoint does not stop the
                // remaining ones from being updated.
                try
                {
                    dataEndpointModifier.Update(dataEndpoint.Identifier, dataEndpoint.Source);
                }
                catch (Exception exception)
                {
                    logger.LogExceptionOfDataEndpointsUpdatingStep(exception, dataEndpoint.Identifier.Label);
                    // The Error event carries the endpoint's identifier, so the report can show
                    // which endpoint failed.
                    RaiseProcessingEvent(DataEndpointProcessingEvent<TDataEndpoint, TDataEndpointIdentifier>.CreateError(dataEndpoint.Identifier));
                    ProcessingErrorOccurred(this, new EventArgs<Exception>(exception));
                }
            }
        }

        private void RaiseProcessingEvent(IStatementProcessingEvent processingEvent)
        {
            // The sender is null here, whereas ProcessingErrorOccurred passes this.
            StatementProcessingEventOccurred(null, new StatementProcessingEventArgs(statementMetadata, processingEvent));
        }
    }

    public static class DataEndpointsUpdatingStepLogExtensionMethods
    {
        public static void LogExceptionOfDataEndpointsUpdatingStep(this ILogger logger, Exception exception, string identifier)
        {
            var message = FormatExceptionOfDataEndpointUpdatingStep(
                    exception.Message,
                    identifier);

            // Passes the exception along with the message, so the logger receives the full
            // exception and not just its text.
            logger.Warn(exception, message);
        }

        public static string FormatExceptionOfDataEndpointUpdatingStep(string exceptionMessage, string identifier)
        {
            // Identifier Title and message Boom give "Error while updating the data endpoint:
            // `Title`. Boom". Invariant culture keeps the layout fixed.
            return string.Format(CultureInfo.InvariantCulture, "Error while updating the data endpoint: `{0}`. {1}", identifier, exceptionMessage);
        }
    }
}
