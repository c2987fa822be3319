/*
 * Registers the content control title endpoint with Ninject. It binds the legacy configuration
 * reader, and the generic conditional mapping reader and element creator specialised by
 * ContentControlTitleMappingInCustomXmlPartDescriptor.
 */
using Ninject.Modules;
using Melrotra.Documents.DataEndpoints.Mappings;
using Melrotra.Documents.DataEndpoints.Mappings.Compatibility;

namespace Melrotra.Documents.DataEndpoints.ContentControlTitles.Mapping
{
    public class ContentControlTitlesMappingModule : NinjectModule
    {
        public override void Load()
        {
            // All three bindings are transient, so each resolution gets a fresh instance.
            Bind<ILegacyDataEndpointMappingsDocumentConfigurationReader>().To<LegacyContentControlTitleMappingDocumentConfigurationReader>().InTransientScope();
            Bind<IConditionalDataEndpointMappingReader>().To<ConditionalDataEndpointMappingReader<ContentControlTitle, NameDataEndpointIdentifier, ContentControlTitleMappingInCustomXmlPartDescriptor>>().InTransientScope();
            Bind<IConditionalDataEndpointMappingElementCreator>().To<ConditionalDataEndpointMappingElementCreator<ContentControlTitle, NameDataEndpointIdentifier, ContentControlTitleMappingInCustomXmlPartDescriptor>>().InTransientScope();
        }
    }
}
