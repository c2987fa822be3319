/*
 * Loads the custom XML part identified by an XML namespace.
 */
using System.Xml.Linq;

namespace Melrotra.Documents.DocumentStorage
{
    public interface IDocumentCustomXmlPartReader
    {
        LoadCustomXmlPartResult Load(XNamespace customXmlPartNamespace);
    }
}
