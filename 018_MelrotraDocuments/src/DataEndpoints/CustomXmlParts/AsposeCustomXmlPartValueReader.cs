/*
 * Reads the text of one element in a namespaced custom XML part of the container-held Aspose
 * document, by parsing the part as UTF-8 and applying an XPath. A missing part or a missing
 * element is logged and yields an empty string, the same as an element with no text.
 */
namespace Melrotra.Documents.DataEndpoints.CustomXmlParts;

using Aspose.Words;

public class AsposeCustomXmlPartValueReader : ICustomXmlPartValueReader
{
	private readonly RuntimeContainerDependency<Document> document;
	private readonly Logging.ILogger logger;

	public AsposeCustomXmlPartValueReader(
		RuntimeContainerDependency<Document> document,
		Logging.ILogger logger)
	{
		this.document = document;
		this.logger = logger;
	}

	public string ReadCustomXmlPartValue(string namespaceOfValue, string xpathOfValue)
	{
		var customXmlPart = document.Value.GetCustomXmlPartWith(namespaceOfValue);
		if (customXmlPart is null)
		{
			logger.LogCustomXmlPartWithNamespaceNotFound(namespaceOfValue);
			return string.Empty;
		}

		var customXmlPartAsXml = customXmlPart.GetContentUsingUtf8Encoding();
		var value = customXmlPartAsXml.GetElementByXPath(namespaceOfValue, xpathOfValue);
		if (value is null)
		{
			logger.LogCustomXmlPartWithNamespaceDoesNotContainElementWithXPathExpression(namespaceOfValue, xpathOfValue);
			return string.Empty;
		}

		return value.Value;
	}
}
