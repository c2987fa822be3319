/*
 * Converts content control title mappings found in an older configuration layout into conditional
 * mappings, one per mapping element. Each gets a fixed condition expression and the default
 * sequence number from the title mapping constants.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using Melrotra.Documents.DataEndpoints.Mappings;
using Melrotra.Documents.DataEndpoints.Mappings.Compatibility;

namespace Melrotra.Documents.DataEndpoints.ContentControlTitles.Mapping
{
    public class LegacyContentControlTitleMappingDocumentConfigurationReader : ILegacyDataEndpointMappingsDocumentConfigurationReader
    {
        public IReadOnlyCollection<ConditionalMapping> Read( XElement configurationElement )
        {
            List<ConditionalMapping<ContentControlTitle, NameDataEndpointIdentifier>> conditionalMappings = new List<ConditionalMapping<ContentControlTitle, NameDataEndpointIdentifier>>();

            XElement dataEndpointMappingsElement = configurationElement.DataEndpointMappingsElement();

            // Without a mappings element the result is an empty collection, never null.
            if ( dataEndpointMappingsElement == null )
            {
                return conditionalMappings;
            }

            foreach ( XElement contentControlTitleMappingElement in dataEndpointMappingsElement.ContentControlTitleMappingElements() )
            {
                string name = contentControlTitleMappingElement.TargetNameAttribute();
                string value = contentControlTitleMappingElement.SourceElementValue();
                // Legacy entries carry no condition or sequence of their own, so every title
                // mapping shares the same condition and ordering value.
                conditionalMappings.Add( new ConditionalMapping<ContentControlTitle, NameDataEndpointIdentifier>( new ContentControlTitle( name, value ), "[[OnReceiveData()]]", ContentControlTitleMappingInCustomXmlPartConstants.DefaultSequenceNumber ) );
            }

            return conditionalMappings;
        }
    }
}
