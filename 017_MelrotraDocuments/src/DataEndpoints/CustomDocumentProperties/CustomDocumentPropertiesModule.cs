/*
 * Registers the custom document property endpoint with Ninject. It binds a legacy configuration
 * reader and the generic conditional mapping reader and element creator, each specialised by
 * CustomDocumentPropertyMappingInCustomXmlPartDescriptor.
 */
using Ninject.Modules;
using Melrotra.Documents.DataEndpoints.CustomDocumentProperties.Mapping;
using Melrotra.Documents.DataEndpoints.Mappings;
using Melrotra.Documents.DataEndpoints.Mappings.Compatibility;

namespace Melrotra.Documents.DataEndpoints.CustomDocumentProperties
{
    public class CustomDocumentPropertiesModule : NinjectModule
    {
        public override void Load()
        {
            // Transient scope gives every resolution a new instance. These bindings mirror those
            // for built-in properties and content control titles.
            Bind<ILegacyDataEndpointMappingsDocumentConfigurationReader>().To<LegacyCustomDocumentPropertyMappingDocumentConfigurationReader>().InTransientScope();
            Bind<IConditionalDataEndpointMappingReader>().To<ConditionalDataEndpointMappingReader<CustomDocumentProperty, NameDataEndpointIdentifier, CustomDocumentPropertyMappingInCustomXmlPartDescriptor>>().InTransientScope();
            Bind<IConditionalDataEndpointMappingElementCreator>().To<ConditionalDataEndpointMappingElementCreator<CustomDocumentProperty, NameDataEndpointIdentifier, CustomDocumentPropertyMappingInCustomXmlPartDescriptor>>().InTransientScope();
        }
    }
}
