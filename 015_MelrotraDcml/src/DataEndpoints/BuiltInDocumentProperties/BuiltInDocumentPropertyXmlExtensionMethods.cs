/*
 * Finds the XML elements that describe built-in document properties: the BuiltInDocumentProperties
 * container, its BuiltInDocumentProperty children, and each one's Name and Text children. Lookups
 * match exact, case-sensitive local names in no namespace. Element lookups return null when
 * absent, and the children lookup yields an empty sequence.
 */
using System.Collections.Generic;
using System.Xml.Linq;

namespace Melrotra.Dcml.DataEndpoints.BuiltInDocumentProperties
{
    public static class BuiltInDocumentPropertyXmlExtensionMethods
    {
        public const string BuiltInDocumentPropertiesTag = "BuiltInDocumentProperties";
        public const string BuiltInDocumentPropertyTag = "BuiltInDocumentProperty";
        public const string BuiltInDocumentPropertyNameAttributeName = "Name";

        public const string NameTag = "Name";
        public const string TextTag = "Text";

        public static XElement BuiltInDocumentPropertiesElement(this XElement element)
        {
            return element.Element(BuiltInDocumentPropertiesTag);
        }

        public static IEnumerable<XElement> BuiltInDocumentPropertyElements(this XElement element)
        {
            return element.Elements(BuiltInDocumentPropertyTag);
        }

        /// <summary>
        /// Has the same name and signature as the NameElement helpers of the other endpoint
        /// namespaces. Callers in this namespace bind to this one first.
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
