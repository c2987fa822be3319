/*
 * Replaces the text of one element inside a namespaced custom XML part of the container-held
 * Aspose document, and publishes the outcome on the statement-processing topic. The part is found
 * by its namespace, parsed as UTF-8, searched with the identifier's XPath, edited and written back
 * in full. A missing part or a missing element is logged and reported as a Warning, and the
 * document is left untouched. A successful update yields Ok.
 */
namespace Melrotra.Documents.DataEndpoints.CustomXmlParts;

using System;

using Aspose.Words;

using Melrotra.Documents.Reporting;

using Appccelerate.EventBroker;
using Appccelerate.EventBroker.Handlers;

public class AsposeCustomXmlPartValueModifier : IDataEndpointModifier<XPathDataEndpointIdentifier>
{
	private readonly RuntimeContainerDependency<Document> document;
	private readonly Logging.ILogger logger;
	private readonly StatementMetadata statementMetadata;

	public AsposeCustomXmlPartValueModifier(
		RuntimeContainerDependency<Document> document,
		Logging.ILogger logger,
		StatementMetadata statementMetadata)
	{
		this.document = document;
		this.logger = logger;
		this.statementMetadata = statementMetadata;
	}

	[EventPublication("topic://StatementProcessingEventOccurred")]
	public event EventHandler<StatementProcessingEventArgs> CustomXmlPartUpdated = delegate { };

	public void Update(XPathDataEndpointIdentifier identifier, string value)
	{
		var namespaceName = identifier.NamespaceName;
		var xpathExpression = identifier.XPathExpression;

		var customXmlPart = document.Value.GetCustomXmlPartWith(namespaceName);
		if (customXmlPart is null)
		{
			logger.LogCustomXmlPartWithNamespaceNotFound(namespaceName);
			this.RaiseEvent(DataEndpointProcessingEvent<CustomXmlPart, XPathDataEndpointIdentifier>.CreateWarning(identifier));
			return;
		}

		var customXmlPartAsXml = customXmlPart.GetContentUsingUtf8Encoding();
		var xmlValue = customXmlPartAsXml.GetElementByXPath(namespaceName, xpathExpression);
		if (xmlValue is null)
		{
			logger.LogCustomXmlPartWithNamespaceDoesNotContainElementWithXPathExpression(namespaceName, xpathExpression);
			this.RaiseEvent(DataEndpointProcessingEvent<CustomXmlPart, XPathDataEndpointIdentifier>.CreateWarning(identifier));
			return;
		}

		// Setting XElement.Value replaces all of the element's child content with the text. The
		// edit exists only in the parsed copy until the next line serializes it back into the
		// part's bytes.
		xmlValue.Value = value;
		customXmlPart.SetContentUsingUtf8Encoding(customXmlPartAsXml);

		this.RaiseEvent(DataEndpointProcessingEvent<CustomXmlPart, XPathDataEndpointIdentifier>.CreateOk(identifier));
	}

	private void RaiseEvent(IStatementProcessingEvent statementProcessingEvent) => CustomXmlPartUpdated.Invoke(null!, new StatementProcessingEventArgs(statementMetadata, statementProcessingEvent));
}
