/*
 * Root element tag and XML namespace that hold data endpoint mappings in a custom XML part.
 */
namespace Melrotra.Documents.DataEndpoints.Mappings
{
    public static class DataEndpointMappingInCustomXmlPartConstants
    {
        public const string MappingRootElementTag = "Formulas";
        
        public const string FormulasNamespace = "http://schemas.melrotra.com/Formulas";
    }
}
