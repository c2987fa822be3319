/*
 * Reads bookmark data-endpoint mapping settings from LINQ to XML elements: the name constants pick
 * the mapping children of a mappings element, and the extension methods read each mapping's target
 * name attribute and Source text.
 */
using System.Collections.Generic;
using System.Xml.Linq;

namespace Melrotra.Documents.DataEndpoints.Bookmarks.Mapping
{
  public static class BookmarkMappingXmlExtensionMethods
  {
    public const string ConfigurationXmlTag = "BookmarkDataEndPointMapping";

    public const string SourceElementTag = "Source";

    public const string ConditionElementTag = "Condition";

    public const string TargetNameAttributeName = "TargetName";

    public static IEnumerable<XElement> BookmarkMappingElements(this XElement dataEndpointMappingsElement)
    {
      // Elements returns only direct children with this name, so nested mapping elements are not
      // found.
      return dataEndpointMappingsElement.Elements(ConfigurationXmlTag);
    }

    public static string TargetNameAttribute(this XElement bookmarkMappingElement)
    {
      return bookmarkMappingElement.GetAttributeValueAsString(TargetNameAttributeName);
    }

    public static string SourceElementValue(this XElement bookmarkMappingElement)
    {
      XElement sourceElement = bookmarkMappingElement.Element(SourceElementTag);
      // A missing Source element gives an empty string rather than null.
      if (sourceElement == null)
      {
        return string.Empty;
      }

      return sourceElement.Value;
    }
  }
}
