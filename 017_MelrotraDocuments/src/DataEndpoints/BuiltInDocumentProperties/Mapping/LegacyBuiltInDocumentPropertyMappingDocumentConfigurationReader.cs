/*
 * Reads built-in document property mappings from an older configuration format and turns each one
 * into a conditional mapping. Every mapping found gets the same fixed condition expression and the
 * default sequence number, so legacy entries carry no ordering or conditions of their own.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using Melrotra.Documents.DataEndpoints.Mappings;
using Melrotra.Documents.DataEndpoints.Mappings.Compatibility;

namespace Melrotra.Documents.DataEndpoints.BuiltInDocumentProperties.Mapping
{
    public class LegacyBuiltInDocumentPropertyMappingDocumentConfigurationReader : ILegacyDataEndpointMappingsDocumentConfigurationReader
    {
        public IReadOnlyCollection<ConditionalMapping> Read( XElement configurationElement )
        {
            List<ConditionalMapping<BuiltInDocumentProperty, NameDataEndpointIdentifier>> conditionalMappings = new List<ConditionalMapping<BuiltInDocumentProperty, NameDataEndpointIdentifier>>();

            XElement dataEndpointMappingsElement = configurationElement.DataEndpointMappingsElement();

            // A configuration without a mappings element yields an empty collection rather than
            // null.
            if ( dataEndpointMappingsElement == null )
            {
                return conditionalMappings;
            }

            foreach ( XElement builtInDocumentPropertyMappingElement in dataEndpointMappingsElement.BuiltInDocumentPropertyMappingElements() )
            {
                BuiltInDocumentProperty builtInDocumentProperty = new BuiltInDocumentProperty( builtInDocumentPropertyMappingElement.TargetNameAttribute(), builtInDocumentPropertyMappingElement.SourceElementValue() );
                conditionalMappings.Add( new ConditionalMapping<BuiltInDocumentProperty, NameDataEndpointIdentifier>( builtInDocumentProperty, "[[OnReceiveData()]]", BuiltInDocumentPropertyMappingInCustomXmlPartConstants.DefaultSequenceNumber ) );
            }

            // The generic list is returned through the covariant IReadOnlyCollection interface,
            // which relies on the typed mapping deriving from ConditionalMapping.
            return conditionalMappings;
        }
    }
}
