/*
 * Reads custom XML part mappings from the legacy configuration layout and turns each mapping
 * element into a conditional mapping.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using Melrotra.Documents.DataEndpoints.Mappings;
using Melrotra.Documents.DataEndpoints.Mappings.Compatibility;

namespace Melrotra.Documents.DataEndpoints.CustomXmlParts.Mapping
{
    public class LegacyCustomXmlPartMappingDocumentConfigurationReader : ILegacyDataEndpointMappingsDocumentConfigurationReader
    {
        public IReadOnlyCollection<ConditionalMapping> Read(XElement configurationElement)
        {
            var mappings = new List<ConditionalMapping<CustomXmlPart, XPathDataEndpointIdentifier>>();
            var mappingsElement = DataEndpointMappingXmlExtensionMethods.DataEndpointMappingsElement(configurationElement);

            // Without a mappings element the result is an empty collection, never null.
            if (mappingsElement == null) return mappings;

            var customXmlPartElements = MelrotraCustomXmlPartMappingXmlExtensionMethods.CustomXmlPartMappingElements(mappingsElement);

            foreach (var element in customXmlPartElements)
            {
                var xPathExpression = MelrotraCustomXmlPartMappingXmlExtensionMethods.XPathAttribute(element);
                var namespaceName = MelrotraCustomXmlPartMappingXmlExtensionMethods.NamespaceAttribute(element);

                var source = MelrotraCustomXmlPartMappingXmlExtensionMethods.SourceElementValue(element);

                var customXmlPart = new CustomXmlPart(namespaceName, xPathExpression, source);

                // No condition or sequence number is read from the legacy element, so each mapping
                // gets the fixed condition string "[[OnReceiveData()]]" and the default sequence
                // number shared with CustomXmlPartMappingInCustomXmlPartDescriptor; the list keeps
                // the order in which the elements are enumerated.
                mappings.Add(new ConditionalMapping<CustomXmlPart, XPathDataEndpointIdentifier>(customXmlPart, "[[OnReceiveData()]]", MelrotraCustomXmlPartMappingInCustomXmlPartConstants.DefaultSequenceNumber));
            }
            return mappings;
        }
    }
}
