/*
 * Registers all three SharePoint metadata services with Ninject as transient bindings: the legacy
 * configuration reader, plus the conditional mapping reader and element creator closed over
 * SharePointMetadata, NameDataEndpointIdentifier and its descriptor.
 */
using Ninject.Modules;
using Melrotra.Documents.DataEndpoints.Mappings;
using Melrotra.Documents.DataEndpoints.Mappings.Compatibility;
using Melrotra.Documents.DataEndpoints.SharePointMetadata.Mapping;

namespace Melrotra.Documents.DataEndpoints.SharePointMetadata
{
    public class SharePointMetadataModuleBase : NinjectModule
    {
        public override void Load()
        {
            // Bind adds to any bindings other modules make for the same interface.
            Bind<ILegacyDataEndpointMappingsDocumentConfigurationReader>().To<LegacySharePointMetadataMappingDocumentConfigurationReader>().InTransientScope();
            Bind<IConditionalDataEndpointMappingReader>().To<ConditionalDataEndpointMappingReader<SharePointMetadata, NameDataEndpointIdentifier, SharePointMetadataMappingInCustomXmlPartDescriptor>>().InTransientScope();
            Bind<IConditionalDataEndpointMappingElementCreator>().To<ConditionalDataEndpointMappingElementCreator<SharePointMetadata, NameDataEndpointIdentifier, SharePointMetadataMappingInCustomXmlPartDescriptor>>().InTransientScope();
        }
    }
}
