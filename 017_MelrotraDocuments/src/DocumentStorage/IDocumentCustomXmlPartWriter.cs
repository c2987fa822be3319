/*
 * Stores an XML element as the custom XML part under a namespace.
 */
using System.Xml.Linq;

namespace Melrotra.Documents.DocumentStorage
{
    public interface IDocumentCustomXmlPartWriter
    {
        void Store(XElement data, XNamespace customXmlPartNamespace);
    }
}
