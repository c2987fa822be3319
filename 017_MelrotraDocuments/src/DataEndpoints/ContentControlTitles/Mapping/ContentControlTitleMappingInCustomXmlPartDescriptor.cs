/*
 * Supplies the tag and attribute names for content control title mappings stored in a custom XML
 * part. It also converts between a ContentControlTitle and its mapping element.
 */
using System.Xml.Linq;
using Melrotra.Documents.DataEndpoints.Mappings;

namespace Melrotra.Documents.DataEndpoints.ContentControlTitles.Mapping
{
    public class ContentControlTitleMappingInCustomXmlPartDescriptor : IMappingInCustomXmlPartReaderDescriptor<ContentControlTitle,NameDataEndpointIdentifier>, IMappingInCustomXmlPartWriterDescriptor<ContentControlTitle,NameDataEndpointIdentifier>
    {
        public string MappingElementTag => "ContentControlTitle";

        public string SourceElementTag => "Formula";

        public string ConditionElementTag => "Condition";

        public string SequenceNumberAttributeName => "SequenceNumber";

        public int DefaultSequenceNumber => ContentControlTitleMappingInCustomXmlPartConstants.DefaultSequenceNumber;

        public XElement CreateXElement( ContentControlTitle dataEndpoint )
        {
            // The element name matches MappingElementTag and holds only the TargetName attribute.
            // CreateDataEndpoint reads that attribute back and pairs it with the separately
            // supplied source text.
            return new XElement( "ContentControlTitle", new XAttribute( "TargetName", dataEndpoint.Name ) );
        }

        public ContentControlTitle CreateDataEndpoint( XElement element, string source )
        {
            return new ContentControlTitle( element.GetAttributeValueAsString( "TargetName" ), source );
        }
    }
}
