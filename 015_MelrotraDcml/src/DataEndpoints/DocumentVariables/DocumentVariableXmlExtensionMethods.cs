/*
 * Finds the XML elements for document variables: the DocumentVariables container, its
 * DocumentVariable children, and each variable's Name and Text children. Names match exactly,
 * case-sensitively, in no namespace. The single lookups return null when absent.
 */
using System.Collections.Generic;
using System.Xml.Linq;

namespace Melrotra.Dcml.DataEndpoints.DocumentVariables
{
    public static class DocumentVariableXmlExtensionMethods
    {
        public const string DocumentVariablesTag = "DocumentVariables";
        public const string DocumentVariableTag = "DocumentVariable";
        public const string DocumentVariableNameAttributeName = "Name";

        public const string NameTag = "Name";
        public const string TextTag = "Text";

        public static XElement DocumentVariablesElement(this XElement element)
        {
            return element.Element(DocumentVariablesTag);
        }

        public static IEnumerable<XElement> DocumentVariableElements(this XElement element)
        {
            return element.Elements(DocumentVariableTag);
        }


        /// <summary>
        /// Shares its signature with the other endpoint namespaces' NameElement helpers; callers in
        /// this namespace bind here.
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
