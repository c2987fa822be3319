using System.Xml.Linq;

namespace Melrotra.Documents.DataEndpoints.Mappings
{
    /// <summary>
    /// The namespace of the custom XML part that stores a document's mappings.
    /// </summary>
    public static class FormulasNamespace
    {
        public static readonly XNamespace Uri = DataEndpointMappingInCustomXmlPartConstants.FormulasNamespace;
    }
}
