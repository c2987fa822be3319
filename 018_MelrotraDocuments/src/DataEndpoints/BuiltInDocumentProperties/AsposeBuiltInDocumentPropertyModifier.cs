/*
 * Sets a built-in property of the container-held Aspose document to a string value and reports the
 * outcome on the statement-processing event topic. An unknown property name is logged and
 * published as a Warning, and the document is left unchanged. Otherwise the value is assigned and
 * an Ok event follows.
 */
namespace Melrotra.Documents.DataEndpoints.BuiltInDocumentProperties;

using System;

using Aspose.Words;

using Melrotra.Documents.Reporting;
using Melrotra.Logging;

using Appccelerate.EventBroker;
using Appccelerate.EventBroker.Handlers;

public class AsposeBuiltInDocumentPropertyModifier : IDataEndpointModifier<NameDataEndpointIdentifier>
{
	private readonly RuntimeContainerDependency<Document> document;
	private readonly StatementMetadata statementMetadata;
	private readonly ILogger logger;

	public AsposeBuiltInDocumentPropertyModifier(
		RuntimeContainerDependency<Document> document,
		StatementMetadata statementMetadata,
		ILogger logger)
	{
		this.document = document;
		this.statementMetadata = statementMetadata;
		this.logger = logger;
	}

	[EventPublication("topic://StatementProcessingEventOccurred")]
	public event EventHandler<StatementProcessingEventArgs> BuiltInDocumentPropertyUpdated = delegate { };

	public void Update(NameDataEndpointIdentifier identifier, string value)
	{
		var builtInDocumentPropertyName = identifier.Name;
		// The property collection's indexer gives null for a name it does not know, which sends
		// the call to the warning branch.
		var builtInDocumentProperty = document.Value.BuiltInDocumentProperties[builtInDocumentPropertyName];
		if (builtInDocumentProperty is null)
		{
			logger.LogBuiltInDocumentPropertyDoesNotExistWhileUpdating(builtInDocumentPropertyName);
			this.RaiseEvent(DataEndpointProcessingEvent<BuiltInDocumentProperty, NameDataEndpointIdentifier>.CreateWarning(identifier));
			return;
		}

		builtInDocumentProperty.Value = value;

		this.RaiseEvent(DataEndpointProcessingEvent<BuiltInDocumentProperty, NameDataEndpointIdentifier>.CreateOk(identifier));
	}

	/// <summary>
	/// The sender is null, so subscribers get the statement metadata and the processing event only
	/// through the event args.
	/// </summary>
	private void RaiseEvent(IStatementProcessingEvent statementProcessingEvent) => BuiltInDocumentPropertyUpdated.Invoke(null!, new StatementProcessingEventArgs(statementMetadata, statementProcessingEvent));
}
