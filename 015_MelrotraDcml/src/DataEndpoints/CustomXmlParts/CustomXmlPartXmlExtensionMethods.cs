/*
 * Finds the XML elements for custom XML part endpoints: the CustomXmlParts container, its
 * CustomXmlPart children, and each part's Namespace, XPath and Value children.
 * CustomXmlPartsParsingStep uses these to read each part. The single lookups return null when
 * absent, and the children lookup yields an empty sequence.
 */
using System.Collections.Generic;
using System.Xml.Linq;

namespace Melrotra.Dcml.DataEndpoints.CustomXmlParts
{
    public static class CustomXmlPartXmlExtensionMethods
    {
        public const string CustomXmlPartsTag = "CustomXmlParts";
        public const string CustomXmlPartTag = "CustomXmlPart";

        public const string CustomXmlPartXPathAttributeName = "XPath";
        public const string CustomXmlPartNamespaceAttributeName = "Namespace";

        public const string NamespaceTag = "Namespace";
        public const string XPathTag = "XPath";
        public const string ValueTag = "Value";

        public static XElement CustomXmlPartsElement(this XElement element)
        {
            return element.Element(CustomXmlPartsTag);
        }

        public static IEnumerable<XElement> CustomXmlPartElements(this XElement element)
        {
            return element.Elements(CustomXmlPartTag);
        }


        /// <summary>
        /// Reads Namespace as a child element, not as an attribute; &lt;CustomXmlPart
        /// Namespace="x"&gt; is not found here.
        /// </summary>
        public static XElement NamespaceElement(this XElement element)
        {
            return element.Element(NamespaceTag);
        }

        public static XElement XPathElement(this XElement element)
        {
            return element.Element(XPathTag);
        }

        /// <summary>
        /// Value is a child element name here, not XElement.Value.
        /// </summary>
        public static XElement ValueElement(this XElement element)
        {
            return element.Element(ValueTag);
        }
    }
}
