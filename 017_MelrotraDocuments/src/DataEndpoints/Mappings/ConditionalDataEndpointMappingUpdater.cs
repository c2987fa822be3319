/*
 * Runs a single conditional mapping. Text functions are expanded in both the condition and the
 * source, and the expanded source is written to the endpoint through the modifier only when the
 * condition passes. Failures are not rethrown. They are reported three ways: as a broker-published
 * ProcessingErrorOccurred event, as a log entry, and as an error StatementProcessingEvent tagged
 * with the endpoint's identifier and the statement metadata. A factory builds one instance per
 * mapping and execution, with the mapping injected through its constructor.
 */
using System;
using Appccelerate.EventBroker;
using Appccelerate.Events;
using Melrotra.Functions;
using Melrotra.Functions.Replacing;
using Melrotra.Logging;
using Melrotra.Documents.Reporting;

namespace Melrotra.Documents.DataEndpoints.Mappings
{
    public class ConditionalDataEndpointMappingUpdater<TDataEndpoint, TDataEndpointIdentifier, TModifier> : IConditionalDataEndpointMappingUpdater<TDataEndpoint, TDataEndpointIdentifier>
        where TDataEndpoint : DataEndpoint<TDataEndpointIdentifier>
        where TDataEndpointIdentifier : DataEndpointIdentifier
        where TModifier : IDataEndpointModifier<TDataEndpointIdentifier>
    {
        private readonly TModifier modifier;
        private readonly ITextFunctionReplacer textFunctionReplacer;
        private readonly ILogger logger;
        private readonly ConditionalMapping<TDataEndpoint, TDataEndpointIdentifier> mapping;
        private readonly StatementMetadata statementMetadata;

        /// <summary>
        /// Published through the Appccelerate event broker under this topic. The no-op default
        /// delegate lets the event be raised safely when nothing has subscribed.
        /// </summary>
        [EventPublication("topic://ProcessingErrorOccurred")]
        public event EventHandler<EventArgs<Exception>> ProcessingErrorOccurred = (a, b) => { };

        /// <summary>
        /// Subscribers receive the statement metadata together with the processing event, and the
        /// sender is always passed as null.
        /// </summary>
        [EventPublication("topic://StatementProcessingEventOccurred")]
        public event EventHandler<StatementProcessingEventArgs> StatementProcessingEventOccurred = (a, b) => { };

        public ConditionalDataEndpointMappingUpdater(ConditionalMapping<TDataEndpoint, TDataEndpointIdentifier> mapping, TModifier modifier, ITextFunctionReplacer textFunctionReplacer, ILogger logger, StatementMetadata statementMetadata)
        {
            this.mapping = mapping;
            this.modifier = modifier;
            this.textFunctionReplacer = textFunctionReplacer;
            this.logger = logger;
            this.statementMetadata = statementMetadata;
        }

        public void Execute()
        {
            try
            {
                ExecuteMapping(mapping);
            }
            catch (Exception exception)
            {
                // The order is to notify, then log, then raise a per-endpoint error event, so the
                // failing endpoint is reported even though the exception is swallowed here.
                ProcessingErrorOccurred(this, new EventArgs<Exception>(exception));
                logger.LogExceptionOfUpdatingMapping(this, exception);
                var processingEvent = DataEndpointProcessingEvent<TDataEndpoint, TDataEndpointIdentifier>.CreateError(mapping.DataEndpoint.Identifier);
                RaiseProcessingEvent(processingEvent);
            }
        }

        private void ExecuteMapping(ConditionalMapping<TDataEndpoint, TDataEndpointIdentifier> conditionalMapping)
        {
            // Both strings are expanded before the condition is checked. An exception from
            // expanding the source therefore still surfaces even when the condition would have
            // skipped the update.
            string conditionValue = textFunctionReplacer.ReplaceIn(conditionalMapping.Condition);
            string sourceValue = textFunctionReplacer.ReplaceIn(conditionalMapping.DataEndpoint.Source);

            // A null, empty or whitespace condition counts as unconditional. Any other expanded
            // condition must satisfy IsTrue, otherwise the endpoint is left unchanged.
            if (!string.IsNullOrWhiteSpace(conditionValue) && !conditionValue.IsTrue())
            {
                return;
            }

            modifier.Update(conditionalMapping.DataEndpoint.Identifier, sourceValue);
        }

        private void RaiseProcessingEvent(IStatementProcessingEvent processingEvent)
        {
            StatementProcessingEventOccurred(null, new StatementProcessingEventArgs(statementMetadata, processingEvent));
        }
    }
}
