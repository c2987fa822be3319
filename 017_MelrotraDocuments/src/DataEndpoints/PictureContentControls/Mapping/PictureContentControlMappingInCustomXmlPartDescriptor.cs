/*
 * Maps a picture content control endpoint to and from its custom XML part element. It gives the
 * element, source, condition and sequence-number names and converts between the endpoint and an
 * XElement keyed by TargetName.
 */
using System.Xml.Linq;
using Melrotra.Documents.DataEndpoints.Mappings;

namespace Melrotra.Documents.DataEndpoints.PictureContentControls.Mapping
{
    public class PictureContentControlMappingInCustomXmlPartDescriptor :
        IMappingInCustomXmlPartReaderDescriptor<PictureContentControl, NameDataEndpointIdentifier>,
        IMappingInCustomXmlPartWriterDescriptor<PictureContentControl, NameDataEndpointIdentifier>
    {
        public string MappingElementTag => "PictureContentControl";

        public string SourceElementTag => "Formula";

        public string ConditionElementTag => "Condition";

        public string SequenceNumberAttributeName => "SequenceNumber";

        public int DefaultSequenceNumber => PictureContentControlMappingInCustomXmlPartConstants.DefaultSequenceNumber;

        public XElement CreateXElement(PictureContentControl dataEndpoint)
        {
            // The element name repeats MappingElementTag. Only the target name is written here,
            // and CreateDataEndpoint reads it back from the same TargetName attribute, so renaming
            // the attribute on one side breaks the round trip.
            return new XElement("PictureContentControl", new XAttribute("TargetName", dataEndpoint.Name));
        }

        public PictureContentControl CreateDataEndpoint(XElement element, string source)
        {
            return new PictureContentControl(
                element.GetAttributeValueAsString("TargetName"),
                source);
        }
    }
}
