/*
 * Converts document variable endpoints to and from the "DocumentVariable" mapping element, whose
 * TargetName attribute holds the variable name, and supplies the shared tag names and default
 * sequence number.
 */
using System.Xml.Linq;
using Melrotra.Documents.DataEndpoints.Mappings;

namespace Melrotra.Documents.DataEndpoints.DocumentVariables.Mapping
{
    public class DocumentVariableMappingInCustomXmlPartDescriptor : 
        IMappingInCustomXmlPartReaderDescriptor<DocumentVariable, NameDataEndpointIdentifier>,
        IMappingInCustomXmlPartWriterDescriptor<DocumentVariable, NameDataEndpointIdentifier>
    {
        public string MappingElementTag { get; } = "DocumentVariable";
        public string SourceElementTag { get; } = "Formula";
        public string ConditionElementTag { get; } = "Condition";
        public string SequenceNumberAttributeName { get; } = "SequenceNumber";
        public int DefaultSequenceNumber { get; } = DocumentVariableMappingInCustomXmlPartConstants.DefaultSequenceNumber;

        public XElement CreateXElement(DocumentVariable dataEndpoint)
        {
            // Constructing an XAttribute with a null value throws ArgumentNullException, so the
            // endpoint's Name must not be null here.
            return new XElement("DocumentVariable",
                new XAttribute("TargetName", dataEndpoint.Name)
            );
        }

        public DocumentVariable CreateDataEndpoint(XElement element, string source)
        {
            // Reads back the TargetName attribute that CreateXElement writes.
            return new DocumentVariable(element.GetAttributeValueAsString("TargetName"), source);
        }
    }
}
