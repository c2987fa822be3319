/*
 * Reads bookmark mappings from an older configuration layout and turns each one into a conditional
 * mapping.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using Melrotra.Documents.DataEndpoints.Mappings;
using Melrotra.Documents.DataEndpoints.Mappings.Compatibility;


namespace Melrotra.Documents.DataEndpoints.Bookmarks.Mapping
{
  public class LegacyBookmarkMappingDocumentConfigurationReader : ILegacyDataEndpointMappingsDocumentConfigurationReader
  {
    public IReadOnlyCollection<ConditionalMapping> Read(XElement configurationElement)
    {
      var mappings = new List<ConditionalMapping<Bookmark, NameDataEndpointIdentifier>>();
      var mappingsXElement = configurationElement.DataEndpointMappingsElement();
      // A configuration without a mappings element gives an empty collection, not an error.
      if (mappingsXElement == null)
      {
        return mappings;
      }

      foreach (var mappingXElement in mappingsXElement.BookmarkMappingElements())
      {
        var mapping = new Bookmark(mappingXElement.TargetNameAttribute(), mappingXElement.SourceElementValue());
        // Legacy entries have no condition or order of their own. Each one gets the fixed
        // condition "[[OnReceiveData()]]" and the default bookmark sequence number.
        mappings.Add(new ConditionalMapping<Bookmark, NameDataEndpointIdentifier>(mapping, "[[OnReceiveData()]]", BookmarkMappingInCustomXmlPartConstants.DefaultSequenceNumber));
      }

      return mappings;
    }
  }
}
