/*
 * Describes how a Media endpoint maps to and from a custom XML part element: the tag and attribute
 * names, the default sequence number, and the conversion between a Media and its XElement.
 */
using System.Xml.Linq;
using Melrotra.Documents.DataEndpoints.Mappings;

namespace Melrotra.Documents.DataEndpoints.Media.Mapping
{
    public class MediaMappingInCustomXmlPartDescriptor :
        IMappingInCustomXmlPartReaderDescriptor<Media, NameDataEndpointIdentifier>,
        IMappingInCustomXmlPartWriterDescriptor<Media, NameDataEndpointIdentifier>
    {
        public string MappingElementTag => "Media";

        public string SourceElementTag => "Formula";

        public string ConditionElementTag => "Condition";

        public string SequenceNumberAttributeName => "SequenceNumber";

        public int DefaultSequenceNumber => MediaMappingInCustomXmlPartConstants.DefaultSequenceNumber;

        public XElement CreateXElement(Media dataEndpoint)
        {
            // Uses the same literal as MappingElementTag. Only the TargetName attribute is
            // written, and CreateDataEndpoint reads that attribute back.
            return new XElement("Media", new XAttribute("TargetName", dataEndpoint.Name));
        }

        public Media CreateDataEndpoint(XElement element, string source)
        {
            return new Media(
                element.GetAttributeValueAsString("TargetName"),
                source);
        }
    }
}
