/*
 * Finds the XML elements for custom document properties: the CustomDocumentProperties container,
 * its CustomDocumentProperty children, and each one's Name and Text children. All names are exact,
 * case-sensitive and in no namespace. The single-element helpers return null when nothing matches.
 */
using System.Collections.Generic;
using System.Xml.Linq;

namespace Melrotra.Dcml.DataEndpoints.CustomDocumentProperties
{
    public static class CustomDocumentPropertyXmlExtensionMethods
    {
        public const string CustomDocumentPropertyTag = "CustomDocumentProperty";
        public const string CustomDocumentPropertiesTag = "CustomDocumentProperties";
        public const string CustomDocumentPropertyNameAttributeName = "Name";

        public const string NameTag = "Name";
        public const string TextTag = "Text";

        public static XElement CustomDocumentPropertiesElement(this XElement element)
        {
            return element.Element(CustomDocumentPropertiesTag);
        }

        public static IEnumerable<XElement> CustomDocumentPropertyElements(this XElement element)
        {
            return element.Elements(CustomDocumentPropertyTag);
        }

        /// <summary>
        /// Has the same signature as the NameElement helpers in the other endpoint namespaces; code
        /// in this namespace resolves to this one.
        /// </summary>
        public static XElement NameElement(this XElement elements)
        {
            return elements.Element(NameTag);
        }

        public static XElement TextElement(this XElement elements)
        {
            return elements.Element(TextTag);
        }

    }
}
