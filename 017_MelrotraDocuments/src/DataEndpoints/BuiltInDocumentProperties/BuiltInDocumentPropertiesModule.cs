/*
 * Registers the built-in document property endpoint with Ninject. It binds a legacy configuration
 * reader, plus a generic conditional mapping reader and element creator that both take their tags
 * and element conversion from BuiltInDocumentPropertyMappingInCustomXmlPartDescriptor.
 */
using Ninject.Modules;
using Melrotra.Documents.DataEndpoints.BuiltInDocumentProperties.Mapping;
using Melrotra.Documents.DataEndpoints.Mappings;
using Melrotra.Documents.DataEndpoints.Mappings.Compatibility;

namespace Melrotra.Documents.DataEndpoints.BuiltInDocumentProperties
{
    public class BuiltInDocumentPropertiesModule : NinjectModule
    {
        public override void Load()
        {
            // Transient scope makes Ninject build a new instance on every resolution. The other
            // endpoint modules bind these same interfaces again.
            Bind<ILegacyDataEndpointMappingsDocumentConfigurationReader>().To<LegacyBuiltInDocumentPropertyMappingDocumentConfigurationReader>().InTransientScope();
            Bind<IConditionalDataEndpointMappingReader>().To<ConditionalDataEndpointMappingReader<BuiltInDocumentProperty, NameDataEndpointIdentifier, BuiltInDocumentPropertyMappingInCustomXmlPartDescriptor>>().InTransientScope();
            Bind<IConditionalDataEndpointMappingElementCreator>().To<ConditionalDataEndpointMappingElementCreator<BuiltInDocumentProperty, NameDataEndpointIdentifier, BuiltInDocumentPropertyMappingInCustomXmlPartDescriptor>>().InTransientScope();
        }
    }
}
