/*
 * Registers the bookmark-specific parts of data endpoint mapping. These are a legacy configuration
 * reader and a mapping reader and mapping element creator for conditional mappings, all described
 * by BookmarkMappingInCustomXmlPartDescriptor. Each binding is transient.
 */
using Melrotra.Documents.DataEndpoints.Bookmarks.Mapping;
using Melrotra.Documents.DataEndpoints.Mappings;
using Melrotra.Documents.DataEndpoints.Mappings.Compatibility;
using Ninject.Extensions.Factory;
using Ninject.Modules;


namespace Melrotra.Documents.DataEndpoints.Bookmarks
{
  public class BookmarksModule : NinjectModule
  {
    public override void Load()
    {
      this.Bind<ILegacyDataEndpointMappingsDocumentConfigurationReader>()
        .To<LegacyBookmarkMappingDocumentConfigurationReader>()
        .InTransientScope();

      // The generic reader and creator receive the endpoint type, the identifier type and the
      // descriptor that supplies the XML tag and attribute names.
      this.Bind<IConditionalDataEndpointMappingReader>()
        .To<ConditionalDataEndpointMappingReader<Bookmark, NameDataEndpointIdentifier, BookmarkMappingInCustomXmlPartDescriptor>>()
        .InTransientScope();

      this.Bind<IConditionalDataEndpointMappingElementCreator>()
        .To<ConditionalDataEndpointMappingElementCreator<Bookmark, NameDataEndpointIdentifier, BookmarkMappingInCustomXmlPartDescriptor>>()
        .InTransientScope();
    }
  }
}
