/*
 * Variant of the conditional mapping updater whose modifier receives a callback instead of a ready
 * value. The modifier calls it with a section format, and the callback evaluates the condition and
 * source with that format pushed onto the shared section format context. Text functions expanded
 * by the replacer can therefore depend on the format. Error handling matches the plain updater:
 * the exception is published, logged and turned into an error processing event for the endpoint's
 * identifier. Any exception the callback throws while Update is running reaches that same handler.
 */
using System;
using Appccelerate.EventBroker;
using Appccelerate.Events;
using Melrotra.Functions;
using Melrotra.Functions.Replacing;
using Melrotra.Logging;
using Melrotra.Documents.Reporting;
using Melrotra.Documents.SectionFormats;

namespace Melrotra.Documents.DataEndpoints.Mappings
{
    public class SectionFormatAwareConditionalDataEndpointMappingUpdater<TDataEndpoint, TDataEndpointIdentifier, TModifier> : IConditionalDataEndpointMappingUpdater<TDataEndpoint, TDataEndpointIdentifier>
        where TDataEndpoint : DataEndpoint<TDataEndpointIdentifier>
        where TDataEndpointIdentifier : DataEndpointIdentifier
        where TModifier : IValueCallbackDataEndpointModifier<TDataEndpointIdentifier>
    {
        private readonly ConditionalMapping<TDataEndpoint, TDataEndpointIdentifier> mapping;
        private readonly TModifier modifier;
        private readonly ITextFunctionReplacer textFunctionReplacer;
        private readonly ILogger logger;
        private readonly IModifiableSectionFormatContext sectionFormatContext;
        private readonly StatementMetadata statementMetadata;

        [EventPublication("topic://ProcessingErrorOccurred")]
        public event EventHandler<EventArgs<Exception>> ProcessingErrorOccurred = (a, b) => { };

        [EventPublication("topic://StatementProcessingEventOccurred")]
        public event EventHandler<StatementProcessingEventArgs> StatementProcessingEventOccurred = (a, b) => { };

        public SectionFormatAwareConditionalDataEndpointMappingUpdater(ConditionalMapping<TDataEndpoint, TDataEndpointIdentifier> mapping, TModifier modifier, ITextFunctionReplacer textFunctionReplacer, ILogger logger, IModifiableSectionFormatContext sectionFormatContext, StatementMetadata statementMetadata)
        {
            this.mapping = mapping;
            this.modifier = modifier;
            this.textFunctionReplacer = textFunctionReplacer;
            this.logger = logger;
            this.sectionFormatContext = sectionFormatContext;
            this.statementMetadata = statementMetadata;
        }

        /// <summary>
        /// Exceptions are swallowed after reporting, so the caller's loop keeps going.
        /// </summary>
        public void Execute()
        {
            try
            {
                ExecuteMapping(mapping);
            }
            catch (Exception exception)
            {
                ProcessingErrorOccurred(this, new EventArgs<Exception>(exception));
                logger.LogExceptionOfUpdatingMapping(this, exception);
                var processingEvent = DataEndpointProcessingEvent<TDataEndpoint, TDataEndpointIdentifier>.CreateError(mapping.DataEndpoint.Identifier);
                RaiseProcessingEvent(processingEvent);
            }
        }

        private void ExecuteMapping(ConditionalMapping<TDataEndpoint, TDataEndpointIdentifier> conditionalMapping)
        {
            // Nothing is evaluated here. Evaluation happens each time the modifier invokes the
            // callback, possibly once per section format.
            modifier.Update(conditionalMapping.DataEndpoint.Identifier, EvaluatedCallback(conditionalMapping));
        }

        private Func<SectionFormat, EvaluationResult> EvaluatedCallback(ConditionalMapping<TDataEndpoint, TDataEndpointIdentifier> mapping)
        {
            return (sectionFormat) => {
                // The push must come before expansion, because the replacer reads the current
                // format from this context.
                sectionFormatContext.Push(sectionFormat);
                try
                {
                    string conditionValue = textFunctionReplacer.ReplaceIn(mapping.Condition);

                    // A blank condition counts as unconditional. A non-blank condition that fails
                    // IsTrue yields a not-evaluated result, and the source is not expanded at all.
                    if (!string.IsNullOrWhiteSpace(conditionValue) && !conditionValue.IsTrue())
                    {
                        return EvaluationResult.CreateNotEvaluated();
                    }

                    return EvaluationResult.CreateEvaluated(textFunctionReplacer.ReplaceIn(mapping.DataEndpoint.Source));
                }
                finally {
                    // Popping in finally keeps the context stack balanced even when condition or
                    // source expansion throws.
                    sectionFormatContext.Pop(); }
            };
        }

        private void RaiseProcessingEvent(IStatementProcessingEvent processingEvent)
        {
            StatementProcessingEventOccurred(null, new StatementProcessingEventArgs(statementMetadata, processingEvent));
        }
    }
}
