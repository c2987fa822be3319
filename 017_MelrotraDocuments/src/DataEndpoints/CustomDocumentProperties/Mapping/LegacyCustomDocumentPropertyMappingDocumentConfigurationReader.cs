/*
 * Turns custom document property mappings from an older configuration format into conditional
 * mappings. Each mapping element becomes a property built from its target name and source value.
 * That property is wrapped with a fixed condition expression and the default sequence number,
 * since the legacy format supplies neither.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using Melrotra.Documents.DataEndpoints.Mappings;
using Melrotra.Documents.DataEndpoints.Mappings.Compatibility;

namespace Melrotra.Documents.DataEndpoints.CustomDocumentProperties.Mapping
{
    public class LegacyCustomDocumentPropertyMappingDocumentConfigurationReader : ILegacyDataEndpointMappingsDocumentConfigurationReader
    {
        public IReadOnlyCollection<ConditionalMapping> Read( XElement configurationElement )
        {
            List<ConditionalMapping<CustomDocumentProperty, NameDataEndpointIdentifier>> conditionalMappings = new List<ConditionalMapping<CustomDocumentProperty, NameDataEndpointIdentifier>>();

            XElement dataEndpointMappingsElement = configurationElement.DataEndpointMappingsElement();

            // Configurations that lack a mappings element produce an empty collection.
            if ( dataEndpointMappingsElement == null )
            {
                return conditionalMappings;
            }

            foreach ( XElement customDocumentPropertyMappingElement in dataEndpointMappingsElement.CustomDocumentPropertyMappingElements() )
            {
                CustomDocumentProperty customDocumentProperty = new CustomDocumentProperty( customDocumentPropertyMappingElement.TargetNameAttribute(), customDocumentPropertyMappingElement.SourceElementValue() );
                conditionalMappings.Add( new ConditionalMapping<CustomDocumentProperty, NameDataEndpointIdentifier>( customDocumentProperty, "[[OnReceiveData()]]", CustomDocumentPropertyMappingInCustomXmlPartConstants.DefaultSequenceNumber ) );
            }

            // Returned through IReadOnlyCollection, whose covariance lets the typed list stand in
            // for a collection of ConditionalMapping.
            return conditionalMappings;
        }
    }
}
