/*
 * Names the legacy mappings element and its fixed condition, and finds that element as a direct
 * child of a root element.
 */
using System.Xml.Linq;

namespace Melrotra.Documents.DataEndpoints.Mappings
{
    public static class DataEndpointMappingXmlExtensionMethods
    {
        public const string DataEndpointMappings = "DataEndPointMappings";
        public const string ConditionForLegacyMappings = "[[OnReceiveData()]]";

        public static XElement DataEndpointMappingsElement(this XElement rootElement)
        {
            return rootElement.Element(DataEndpointMappings);
        }
    }
}
