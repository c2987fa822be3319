/*
 * Converts SharePoint metadata mappings from the older document configuration format into
 * conditional mappings. Each legacy element yields one SharePointMetadata endpoint, built from its
 * target name and source, and is given a fixed condition and the default sequence number.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using Melrotra.Documents.DataEndpoints.Mappings;
using Melrotra.Documents.DataEndpoints.Mappings.Compatibility;

namespace Melrotra.Documents.DataEndpoints.SharePointMetadata.Mapping
{
    public class LegacySharePointMetadataMappingDocumentConfigurationReader :
        ILegacyDataEndpointMappingsDocumentConfigurationReader
       {
        public IReadOnlyCollection<ConditionalMapping> Read(XElement configurationElement)
        {
            var conditionalMappings = new List<ConditionalMapping<SharePointMetadata, NameDataEndpointIdentifier>>();

            var dataEndpointMappingsElement = configurationElement.DataEndpointMappingsElement();

            // A configuration with no mappings element yields an empty collection, not null.
            if (dataEndpointMappingsElement == null)
                return conditionalMappings;

            foreach (var sharePointMetadataMappingElement in dataEndpointMappingsElement.SharePointMetadataMappingElements())
            {
                var sharePointMetadata = ReadSharePointMetadata(sharePointMetadataMappingElement);
                // Every legacy entry gets the same condition string and the default sequence
                // number, whatever the element itself holds.
                conditionalMappings.Add(new ConditionalMapping<SharePointMetadata, NameDataEndpointIdentifier>(sharePointMetadata, "[[OnReceiveData()]]", SharePointMetadataMappingInCustomXmlPartConstants.DefaultSequenceNumber));
            }

            return conditionalMappings;
        }

        /// <summary>
        /// Reads the TargetName attribute and the source element value through extension helpers.
        /// </summary>
        private static SharePointMetadata ReadSharePointMetadata(XElement sharePointMetadataElement)
        {
            var name = sharePointMetadataElement.TargetNameAttribute();
            var source = sharePointMetadataElement.SourceElementValue();
            return new SharePointMetadata(name, source);
        }
    }
}
