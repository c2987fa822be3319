/*
 * Reads the XML configuration that maps values into custom XML parts. It picks out mapping
 * elements under a parent element, then returns each mapping's Namespace and XPath attributes and
 * the text of its Source child.
 */
using System.Collections.Generic;
using System.Xml.Linq;

namespace Melrotra.Documents.DataEndpoints.CustomXmlParts.Mapping;

public static class MelrotraCustomXmlPartMappingXmlExtensionMethods
{
    public const string ConfigurationXmlTag = "CustomXmlPartDataEndPointMapping";
    public const string SourceElementTag = "Source";
    public const string ConditionElementTag = "Condition";

    public const string NamespaceAttributeName = "Namespace";
    public const string XPathAttributeName = "XPath";

    public static IEnumerable<XElement> CustomXmlPartMappingElements(this XElement element) => element.Elements(ConfigurationXmlTag);

    public static string NamespaceAttribute(this XElement customXmlPartElement) => customXmlPartElement.GetAttributeValueAsString(NamespaceAttributeName);

    public static string XPathAttribute(this XElement customXmlPartElement) => customXmlPartElement.GetAttributeValueAsString(XPathAttributeName);

    /// <summary>
    /// A missing Source child yields an empty string rather than null; when Source is present,
    /// Value joins the text of all its descendants.
    /// </summary>
    public static string SourceElementValue(this XElement customXmlPartElement) => customXmlPartElement.Element(SourceElementTag)?.Value ?? string.Empty;
}
