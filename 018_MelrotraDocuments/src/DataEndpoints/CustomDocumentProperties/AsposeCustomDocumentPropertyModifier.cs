/*
 * Writes a string into a named custom property of the container-held Aspose document, creating the
 * property when it is absent, and then publishes an Ok processing event. There is no warning path,
 * so every call that completes ends with Ok.
 */
namespace Melrotra.Documents.DataEndpoints.CustomDocumentProperties;

using System;

using Aspose.Words;

using Melrotra.Documents.Reporting;

using Appccelerate.EventBroker;
using Appccelerate.EventBroker.Handlers;

public class AsposeCustomDocumentPropertyModifier : IDataEndpointModifier<NameDataEndpointIdentifier>
{
	private readonly RuntimeContainerDependency<Document> document;
	private readonly StatementMetadata statementMetadata;

	public AsposeCustomDocumentPropertyModifier(
		RuntimeContainerDependency<Document> document,
		StatementMetadata statementMetadata)
	{
		this.document = document;
		this.statementMetadata = statementMetadata;
	}

	[EventPublication("topic://StatementProcessingEventOccurred")]
	public event EventHandler<StatementProcessingEventArgs> CustomDocumentPropertyUpdated = delegate { };

	public void Update(NameDataEndpointIdentifier identifier, string value)
	{
		// Contains guards the indexer, so the null-forgiving dereference below runs only for an
		// existing property. A missing property is added with the string value instead.
		if (document.Value.CustomDocumentProperties.Contains(identifier.Name))
		{
			document.Value.CustomDocumentProperties[identifier.Name]!.Value = value;
		}
		else
		{
			document.Value.CustomDocumentProperties.Add(identifier.Name, value);
		}

		this.RaiseEvent(DataEndpointProcessingEvent<CustomDocumentProperty, NameDataEndpointIdentifier>.CreateOk(identifier));
	}

	private void RaiseEvent(IStatementProcessingEvent statementProcessingEvent) => CustomDocumentPropertyUpdated.Invoke(null!, new StatementProcessingEventArgs(statementMetadata, statementProcessingEvent));
}
