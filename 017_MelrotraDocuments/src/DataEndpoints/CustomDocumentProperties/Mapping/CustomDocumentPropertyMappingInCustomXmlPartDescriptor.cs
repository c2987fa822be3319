/*
 * Describes how custom document property mappings are stored in a custom XML part. It supplies the
 * element, formula, condition and sequence number names, and converts between a
 * CustomDocumentProperty and its element.
 */
using System.Xml.Linq;
using Melrotra.Documents.DataEndpoints.Mappings;

namespace Melrotra.Documents.DataEndpoints.CustomDocumentProperties.Mapping
{
    public class CustomDocumentPropertyMappingInCustomXmlPartDescriptor : IMappingInCustomXmlPartReaderDescriptor<CustomDocumentProperty,NameDataEndpointIdentifier>, IMappingInCustomXmlPartWriterDescriptor<CustomDocumentProperty,NameDataEndpointIdentifier>
    {
        public string MappingElementTag => "CustomDocumentProperty";

        public string SourceElementTag => "Formula";

        public string ConditionElementTag => "Condition";

        public string SequenceNumberAttributeName => "SequenceNumber";

        public int DefaultSequenceNumber => CustomDocumentPropertyMappingInCustomXmlPartConstants.DefaultSequenceNumber;

        public XElement CreateXElement( CustomDocumentProperty dataEndpoint )
        {
            return new XElement( "CustomDocumentProperty", new XAttribute( "TargetName", dataEndpoint.Name ) );
        }

        public CustomDocumentProperty CreateDataEndpoint( XElement element, string source )
        {
            // Reads the TargetName attribute written by CreateXElement and combines it with the
            // source text to rebuild the property.
            return new CustomDocumentProperty( element.GetAttributeValueAsString( "TargetName" ), source );
        }
    }
}
