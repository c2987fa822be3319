/*
 * Describes View mappings in a custom XML part for the generic reader and element creator.
 */
using System.Xml.Linq;
using Melrotra.Documents.DataEndpoints.Mappings;

namespace Melrotra.Documents.DataEndpoints.Views.Mapping
{
    public class ViewMappingInCustomXmlPartDescriptor : IMappingInCustomXmlPartReaderDescriptor<View,EmptyDataEndpointIdentifier>, IMappingInCustomXmlPartWriterDescriptor<View,EmptyDataEndpointIdentifier>
    {
        public string MappingElementTag => "View";

        public string SourceElementTag => "Formula";

        public string ConditionElementTag => "Condition";

        public string SequenceNumberAttributeName => "SequenceNumber";

        public int DefaultSequenceNumber => ViewMappingInCustomXmlPartConstants.DefaultSequenceNumber;

        public XElement CreateXElement( View dataEndpoint )
        {
            // The element has no attributes because every View shares one identifier.
            // CreateDataEndpoint likewise ignores the element and builds the View from the source
            // text alone.
            return new XElement( "View" );
        }

        public View CreateDataEndpoint( XElement element, string source )
        {
            return new View( source );
        }
    }
}
