/*
 * Registers the master-property implementations of the legacy configuration reader, the
 * conditional mapping reader and the element creator with Ninject. The last two are closed over
 * MasterProperty, its identifier type and its custom XML part descriptor.
 */
using Ninject.Modules;
using Melrotra.Documents.DataEndpoints.Mappings;
using Melrotra.Documents.DataEndpoints.Mappings.Compatibility;
using Melrotra.Documents.DataEndpoints.MasterProperties.Mapping;

namespace Melrotra.Documents.DataEndpoints.MasterProperties
{
    public class MasterPropertiesModule : NinjectModule
    {
        public override void Load()
        {
            // Transient scope gives each resolution a new instance.
            Bind<ILegacyDataEndpointMappingsDocumentConfigurationReader>().To<LegacyMasterPropertyMappingDocumentConfigurationReader>().InTransientScope();
            Bind<IConditionalDataEndpointMappingReader>().To<ConditionalDataEndpointMappingReader<MasterProperty, MasterPropertyDataEndpointIdentifier, MasterPropertyMappingInCustomXmlPartDescriptor>>().InTransientScope();
            Bind<IConditionalDataEndpointMappingElementCreator>().To<ConditionalDataEndpointMappingElementCreator<MasterProperty, MasterPropertyDataEndpointIdentifier, MasterPropertyMappingInCustomXmlPartDescriptor>>().InTransientScope();
        }
    }
}
