/*
 * Describes how a SharePoint metadata endpoint maps to and from its custom XML part element: the
 * tag and attribute names, the default sequence number from the shared constants, and conversion
 * through the TargetName attribute.
 */
using System.Xml.Linq;
using Melrotra.Documents.DataEndpoints.Mappings;

namespace Melrotra.Documents.DataEndpoints.SharePointMetadata.Mapping
{
    public class SharePointMetadataMappingInCustomXmlPartDescriptor :
        IMappingInCustomXmlPartReaderDescriptor<SharePointMetadata, NameDataEndpointIdentifier>,
        IMappingInCustomXmlPartWriterDescriptor<SharePointMetadata, NameDataEndpointIdentifier>
    {
        public string MappingElementTag => "SharePointMetadata";

        public string SourceElementTag => "Formula";

        public string ConditionElementTag => "Condition";

        public string SequenceNumberAttributeName => "SequenceNumber";

        public int DefaultSequenceNumber => SharePointMetadataMappingInCustomXmlPartConstants.DefaultSequenceNumber;

        public XElement CreateXElement(SharePointMetadata dataEndpoint)
        {
            // Only the name is written. CreateDataEndpoint reads the same TargetName attribute, so
            // renaming it on one side breaks the round trip.
            return new XElement("SharePointMetadata", new XAttribute("TargetName", dataEndpoint.Name));
        }

        public SharePointMetadata CreateDataEndpoint(XElement element, string source)
        {
            return new SharePointMetadata(
                element.GetAttributeValueAsString("TargetName"),
                source);
        }
    }
}
