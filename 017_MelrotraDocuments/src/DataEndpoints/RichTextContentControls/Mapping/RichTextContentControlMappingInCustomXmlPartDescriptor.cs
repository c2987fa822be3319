/*
 * Describes how rich text content control mappings appear in a custom XML part: element tags,
 * sequence number attribute and default. It also converts between a RichTextContentControl and its
 * XML element.
 */
using System.Xml.Linq;
using Melrotra.Documents.DataEndpoints.Mappings;


namespace Melrotra.Documents.DataEndpoints.RichTextContentControls.Mapping
{
  public class RichTextContentControlMappingInCustomXmlPartDescriptor : IMappingInCustomXmlPartReaderDescriptor<RichTextContentControl, NameDataEndpointIdentifier>, IMappingInCustomXmlPartWriterDescriptor<RichTextContentControl, NameDataEndpointIdentifier>
  {
    public string MappingElementTag => "RichTextContentControl";
    public string SourceElementTag => "Formula";
    public string ConditionElementTag => "Condition";

    public string SequenceNumberAttributeName => "SequenceNumber";

    public int DefaultSequenceNumber => RichTextContentControlMappingInCustomXmlPartConstants.DefaultSequenceNumber;

    /// <summary>
    /// The control name is stored in the TargetName attribute. CreateDataEndpoint reads the same
    /// attribute, so writing and reading stay symmetric.
    /// </summary>
    public XElement CreateXElement(RichTextContentControl dataEndpoint) => new(
      "RichTextContentControl",
      new XAttribute("TargetName",
                     dataEndpoint.Name));

    public RichTextContentControl CreateDataEndpoint(XElement element, string source) => new(element.GetAttributeValueAsString("TargetName"),
                                                                                            source);
  }
}
