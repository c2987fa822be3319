/*
 * Writes a string into an Aspose Words document variable and then announces the write on the event
 * broker. Update stores the value under the identifier's name and raises an Ok processing event
 * carrying the statement metadata given at construction. The module below registers the modifier
 * on the global event broker, so the publication reaches subscribers of the topic.
 */
namespace Melrotra.Documents.DataEndpoints.DocumentVariables
{
    using System;
    using Appccelerate.EventBroker;
    using Appccelerate.EventBroker.Handlers;
    using Aspose.Words;
    using Ninject.Extensions.AppccelerateEventBroker;
    using Melrotra.Documents.Reporting;

    public class AsposeDocumentVariableModifier : IDataEndpointModifier<NameDataEndpointIdentifier>
    {
        private readonly RuntimeContainerDependency<Document> document;
        private readonly StatementMetadata statementMetadata;

        public AsposeDocumentVariableModifier(RuntimeContainerDependency<Document> document, StatementMetadata statementMetadata)
        {
            this.document = document;
            this.statementMetadata = statementMetadata;
        }

        /// <summary>
        /// Initialized with an empty handler, so RaiseEvent can invoke it without a null check even
        /// when no subscriber is attached.
        /// </summary>
        [EventPublication("topic://StatementProcessingEventOccurred")]
        public event EventHandler<StatementProcessingEventArgs> DocumentVariableUpdated = (object sender, StatementProcessingEventArgs e) => { };

        public void Update(NameDataEndpointIdentifier identifier, string value)
        {
            this.document.Value.Variables[identifier.Name] = value;
            // Raised only after the assignment returns; if writing the variable throws, no event
            // is published.
            this.RaiseEvent(DataEndpointProcessingEvent<DocumentVariable, NameDataEndpointIdentifier>.CreateOk(identifier));
        }

        private void RaiseEvent(IStatementProcessingEvent statementProcessingEvent)
        {
            // The sender is null, so subscribers get the statement metadata and the event only
            // through the args.
            this.DocumentVariableUpdated(null, new StatementProcessingEventArgs(this.statementMetadata, statementProcessingEvent));
        }
    }

    public class AsposeDocumentVariableModifierModule : Ninject.Modules.NinjectModule
    {
        public override void Load()
        {
            this.Bind<AsposeDocumentVariableModifier>().ToSelf().RegisterOnGlobalEventBroker();
        }
    }
}
