/*
 * Ninject module that registers the custom XML part endpoint type with the data endpoint mapping
 * infrastructure, with every binding in transient scope so each resolve gets a new instance.
 */
using Ninject.Modules;

namespace Melrotra.Documents.DataEndpoints.CustomXmlParts
{
    public class CustomXmlPartsModuleBase : NinjectModule
    {
        public override void Load()
        {
            Bind<Mappings.Compatibility.ILegacyDataEndpointMappingsDocumentConfigurationReader>().To<Mapping.LegacyCustomXmlPartMappingDocumentConfigurationReader>().InTransientScope();
            // The reader and the element creator are closed over the same descriptor type, which
            // supplies the element and attribute names for both directions.
            Bind<Mappings.IConditionalDataEndpointMappingReader>().To<
                Mappings.ConditionalDataEndpointMappingReader<CustomXmlPart, XPathDataEndpointIdentifier,
                    Mapping.CustomXmlPartMappingInCustomXmlPartDescriptor>>().InTransientScope();
            Bind<Mappings.IConditionalDataEndpointMappingElementCreator>()
                .To<Mappings.ConditionalDataEndpointMappingElementCreator<CustomXmlPart, XPathDataEndpointIdentifier,
                    Mapping.CustomXmlPartMappingInCustomXmlPartDescriptor>>()
                .InTransientScope();
        }
    }
}
