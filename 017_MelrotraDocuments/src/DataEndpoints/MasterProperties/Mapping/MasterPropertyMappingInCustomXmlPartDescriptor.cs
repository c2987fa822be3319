/*
 * Converts master property endpoints to and from the "MasterProperty" mapping element, storing the
 * property name in TargetName and the field in TargetField, and supplies the shared tag names and
 * default sequence number.
 */
using System.Xml.Linq;
using Melrotra.Documents.DataEndpoints.Mappings;

namespace Melrotra.Documents.DataEndpoints.MasterProperties.Mapping
{
    public class MasterPropertyMappingInCustomXmlPartDescriptor : IMappingInCustomXmlPartReaderDescriptor<MasterProperty, MasterPropertyDataEndpointIdentifier>,
                                                                  IMappingInCustomXmlPartWriterDescriptor<MasterProperty, MasterPropertyDataEndpointIdentifier>
    {
        public string MappingElementTag { get; } = "MasterProperty";
        public string SourceElementTag { get; } = "Formula";
        public string ConditionElementTag { get; } = "Condition";
        public string SequenceNumberAttributeName { get; } = "SequenceNumber";
        public int DefaultSequenceNumber { get; } = MasterPropertyMappingInCustomXmlPartConstants.DefaultSequenceNumber;

        public XElement CreateXElement(MasterProperty dataEndpoint)
        {
            // XAttribute throws ArgumentNullException on a null value, so both Name and Field must
            // be set before writing.
            return new XElement("MasterProperty",
                new XAttribute("TargetName", dataEndpoint.Name),
                new XAttribute("TargetField", dataEndpoint.Field));
        }

        public MasterProperty CreateDataEndpoint(XElement element, string source)
        {
            // The attribute names mirror CreateXElement, so a written element reads back to an
            // equal identifier.
            return new MasterProperty(element.GetAttributeValueAsString("TargetName"),
                                      element.GetAttributeValueAsString("TargetField"),
                                      source);
        }
    }
}
