/*
 * Finds the first child named DocumentToEditTag with no namespace; the match is case-sensitive,
 * and null is returned when no such child exists.
 */
using System.Xml.Linq;

namespace Melrotra.Dcml.Parsing.EditDocuments
{
    public static class DocumentToEditXmlExtensionMethods
    {
        public const string DocumentToEditTagV0 = "DocumentID";
        public const string DocumentToEditTag = "DocumentId";

        public static XElement DocumentToEditTagElement(this XElement element)
        {
            return element.Element(DocumentToEditTag);
        }
    }
}
