/*
 * Reads master property mappings from the legacy configuration layout, building each
 * MasterProperty from the element's target name, target field and source value and wrapping it in
 * a conditional mapping.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using Melrotra.Documents.DataEndpoints.Mappings;
using Melrotra.Documents.DataEndpoints.Mappings.Compatibility;

namespace Melrotra.Documents.DataEndpoints.MasterProperties.Mapping
{
    public class LegacyMasterPropertyMappingDocumentConfigurationReader : ILegacyDataEndpointMappingsDocumentConfigurationReader
    {
        public IReadOnlyCollection<ConditionalMapping> Read(XElement configurationElement)
        {
            var mappings = new List<ConditionalMapping<MasterProperty, MasterPropertyDataEndpointIdentifier>>();
            var mappingsElement = DataEndpointMappingXmlExtensionMethods.DataEndpointMappingsElement(configurationElement);

            // Returns the empty list when the configuration has no mappings element.
            if (mappingsElement == null) return mappings;

            var masterPropertyElements = MasterPropertyMappingXmlExtensionMethods.MasterPropertyMappingElements(mappingsElement);

            foreach (var masterPropertyElement in masterPropertyElements)
            {
                var name = MasterPropertyMappingXmlExtensionMethods.TargetNameAttribute(masterPropertyElement);
                var field = MasterPropertyMappingXmlExtensionMethods.TargetFieldAttribute(masterPropertyElement);
                var source = MasterPropertyMappingXmlExtensionMethods.SourceElementValue(masterPropertyElement);

                var masterProperty = new MasterProperty(name, field, source);

                // Condition and sequence number are not read from the legacy element; each mapping
                // gets the fixed condition string and
                // MasterPropertyMappingInCustomXmlPartConstants.DefaultSequenceNumber, and
                // elements that share a name and field are not merged.
                mappings.Add(new ConditionalMapping<MasterProperty, MasterPropertyDataEndpointIdentifier>(masterProperty, "[[OnReceiveData()]]", MasterPropertyMappingInCustomXmlPartConstants.DefaultSequenceNumber));
            }

            return mappings;
        }
    }
}
