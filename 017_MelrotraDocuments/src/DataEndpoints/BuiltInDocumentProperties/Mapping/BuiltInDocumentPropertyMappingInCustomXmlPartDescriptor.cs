/*
 * Tells the generic custom XML part mapping code what a built-in document property mapping looks
 * like. It gives the element tags and attribute name to use, and converts an endpoint to an
 * element and back.
 */
using System.Xml.Linq;
using Melrotra.Documents.DataEndpoints.Mappings;

namespace Melrotra.Documents.DataEndpoints.BuiltInDocumentProperties.Mapping
{
    public class BuiltInDocumentPropertyMappingInCustomXmlPartDescriptor : IMappingInCustomXmlPartReaderDescriptor<BuiltInDocumentProperty,NameDataEndpointIdentifier>, IMappingInCustomXmlPartWriterDescriptor<BuiltInDocumentProperty,NameDataEndpointIdentifier>
    {
        public string MappingElementTag => "BuiltInDocumentProperty";

        public string SourceElementTag => "Formula";

        public string ConditionElementTag => "Condition";

        public string SequenceNumberAttributeName => "SequenceNumber";

        public int DefaultSequenceNumber => BuiltInDocumentPropertyMappingInCustomXmlPartConstants.DefaultSequenceNumber;

        public XElement CreateXElement( BuiltInDocumentProperty dataEndpoint )
        {
            // Only the target name is written here, and the value travels separately as source
            // text. CreateDataEndpoint reads this same attribute back.
            return new XElement( "BuiltInDocumentProperty", new XAttribute( "TargetName", dataEndpoint.Name ) );
        }

        public BuiltInDocumentProperty CreateDataEndpoint( XElement element, string source )
        {
            return new BuiltInDocumentProperty( element.GetAttributeValueAsString( "TargetName" ), source );
        }
    }
}
