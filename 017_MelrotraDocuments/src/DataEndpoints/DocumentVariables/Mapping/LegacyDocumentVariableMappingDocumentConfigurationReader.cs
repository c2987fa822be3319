/*
 * Reads document variable mappings from the legacy configuration layout, turning each mapping
 * element's target name and source value into a DocumentVariable wrapped in a conditional mapping.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using Melrotra.Documents.DataEndpoints.Mappings;
using Melrotra.Documents.DataEndpoints.Mappings.Compatibility;

namespace Melrotra.Documents.DataEndpoints.DocumentVariables.Mapping
{
    public class LegacyDocumentVariableMappingDocumentConfigurationReader : ILegacyDataEndpointMappingsDocumentConfigurationReader
    {
        public IReadOnlyCollection<ConditionalMapping> Read(XElement configurationElement)
        {
            var mappings = new List<ConditionalMapping<DocumentVariable, NameDataEndpointIdentifier>>();
            var mappingsElement = DataEndpointMappingXmlExtensionMethods.DataEndpointMappingsElement(configurationElement);

            // A missing mappings element yields an empty collection rather than null.
            if (mappingsElement == null) return mappings;

            var documentVariableElements = DocumentVariableMappingXmlExtensionMethods.DocumentVariableMappingElements(mappingsElement);

            foreach (var documentVariableElement in documentVariableElements)
            {
                var name = DocumentVariableMappingXmlExtensionMethods.TargetNameAttribute(documentVariableElement);
                var source = DocumentVariableMappingXmlExtensionMethods.SourceElementValue(documentVariableElement);
                var documentVariable = new DocumentVariable(name, source);

                // Every legacy mapping gets the same fixed condition string and the default
                // sequence number from DocumentVariableMappingInCustomXmlPartConstants, since
                // neither is read from the element; several elements with the same name are all
                // kept.
                mappings.Add(new ConditionalMapping<DocumentVariable, NameDataEndpointIdentifier>(documentVariable, "[[OnReceiveData()]]", DocumentVariableMappingInCustomXmlPartConstants.DefaultSequenceNumber));
            }

            return mappings;
        }
    }
}
