/*
 * Converts custom XML part endpoints to and from their mapping XML element, and supplies the tag
 * names, attribute name and default sequence number used for such mappings.
 */
using System.Xml.Linq;
using Melrotra.Documents.DataEndpoints.Mappings;

namespace Melrotra.Documents.DataEndpoints.CustomXmlParts.Mapping
{
    public class CustomXmlPartMappingInCustomXmlPartDescriptor : IMappingInCustomXmlPartReaderDescriptor<CustomXmlPart, XPathDataEndpointIdentifier>,
                                                                 IMappingInCustomXmlPartWriterDescriptor<CustomXmlPart, XPathDataEndpointIdentifier>
    {
        public string MappingElementTag { get; } = "CustomXmlPart";
        public string SourceElementTag { get; } = "Formula";
        public string ConditionElementTag { get; } = "Condition";
        public string SequenceNumberAttributeName { get; } = "SequenceNumber";
        public int DefaultSequenceNumber { get; } = MelrotraCustomXmlPartMappingInCustomXmlPartConstants.DefaultSequenceNumber;

        public XElement CreateXElement(CustomXmlPart dataEndpoint)
        {
            // The element name is written as a literal equal to MappingElementTag; change both
            // together to keep them equal.
            var element = new XElement("CustomXmlPart");
            // SetAttributeValue with a null value leaves the attribute out, so a null XPath or
            // namespace produces an element without that attribute.
            element.SetAttributeValue("XPath", dataEndpoint.XPathExpression);
            element.SetAttributeValue("Namespace", dataEndpoint.NamespaceName);
            return element;
        }

        public CustomXmlPart CreateDataEndpoint(XElement element, string source)
        {
            return new CustomXmlPart(element.GetAttributeValueAsString("Namespace"), 
                element.GetAttributeValueAsString("XPath"),
                source);
        }
    }
}
