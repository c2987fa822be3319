/*
 * Describes how bookmark mappings appear in a custom XML part: the element tags, the sequence
 * number attribute and its default. It also converts between a Bookmark and its XML element.
 */
using System.Xml.Linq;
using Melrotra.Documents.DataEndpoints.Mappings;


namespace Melrotra.Documents.DataEndpoints.Bookmarks.Mapping
{
  public class BookmarkMappingInCustomXmlPartDescriptor : IMappingInCustomXmlPartReaderDescriptor<Bookmark, NameDataEndpointIdentifier>, IMappingInCustomXmlPartWriterDescriptor<Bookmark, NameDataEndpointIdentifier>
  {
    public string MappingElementTag => "Bookmark";
    public string SourceElementTag => "Formula";
    public string ConditionElementTag => "Condition";

    public string SequenceNumberAttributeName => "SequenceNumber";

    public int DefaultSequenceNumber => BookmarkMappingInCustomXmlPartConstants.DefaultSequenceNumber;

    /// <summary>
    /// The bookmark name is written to the TargetName attribute, and CreateDataEndpoint reads it
    /// back from there, so both directions must use the same attribute name.
    /// </summary>
    public XElement CreateXElement(Bookmark dataEndpoint) => new(
      "Bookmark",
      new XAttribute("TargetName",
                     dataEndpoint.Name));

    public Bookmark CreateDataEndpoint(XElement element, string source) => new(element.GetAttributeValueAsString("TargetName"),
                                                                               source);
  }
}
