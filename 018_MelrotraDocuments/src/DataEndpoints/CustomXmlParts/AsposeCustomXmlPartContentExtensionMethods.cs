/*
 * Converts custom XML part bytes to and from an XDocument as UTF-8, and selects elements by XPath
 * with one namespace bound to the prefix "ns". The part is parsed, an element is located, and for
 * writes the whole XDocument is serialized back into the part's data.
 */
namespace Melrotra.Documents.DataEndpoints.CustomXmlParts;

using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;

public static class AsposeCustomXmlPartContentExtensionMethods
{
	public static XElement GetElementByXPath(this XDocument customXmlPart, string namespaceName, string xpathExpression)
	{
		var xmlNamespaceManager = GetXmlNamespaceManagerFor(namespaceName);
		// XPath expressions must use the ns prefix for namespaced names, for example
		// /ns:root/ns:value. An expression that matches nothing yields null.
		return customXmlPart.GuardedDereference(x => x.Root).XPathSelectElement(xpathExpression, xmlNamespaceManager);
	}

	public static XDocument GetContentUsingUtf8Encoding(this Aspose.Words.Markup.CustomXmlPart customXmlPart) => XDocument.Parse(Encoding.UTF8.GetString(customXmlPart.Data), LoadOptions.PreserveWhitespace);

	public static void SetContentUsingUtf8Encoding(this Aspose.Words.Markup.CustomXmlPart customXmlPart, XDocument documentCustomXmlPartAsXml) => customXmlPart.Data = Encoding.UTF8.GetBytes(documentCustomXmlPartAsXml.ToString());

	private static XmlNamespaceManager GetXmlNamespaceManagerFor(string namespaceName)
	{
		var nameTable = new NameTable();
		var xmlNamespaceManager = new XmlNamespaceManager(nameTable);
		xmlNamespaceManager.AddNamespace("ns", namespaceName);
		return xmlNamespaceManager;
	}
}
