/*
 * Holds the XML namespace that MasterPropertySetsInDocumentAccess passes to the document reader
 * and writer to address the master property sets part.
 */
using System.Xml.Linq;

namespace Melrotra.Documents.MasterProperties.Accessing
{
    public static class MasterPropertiesConstants
    {
        public static readonly XNamespace StorageCustomXmlPartNamespace = XNamespace.Get("http://schemas.melrotra.com/MasterProperties");
    }
}
