/*
 * Registers the View endpoint's generic conditional mapping reader and element creator with
 * Ninject, specialised by ViewMappingInCustomXmlPartDescriptor. Unlike the other endpoint modules
 * here, it binds no legacy configuration reader.
 */
using Ninject.Modules;
using Melrotra.Documents.DataEndpoints.Mappings;
using Melrotra.Documents.DataEndpoints.Views.Mapping;

namespace Melrotra.Documents.DataEndpoints.Views
{
    public class ViewModule : NinjectModule
    {
        public override void Load()
        {
            Bind<IConditionalDataEndpointMappingReader>().To<ConditionalDataEndpointMappingReader<View, EmptyDataEndpointIdentifier, ViewMappingInCustomXmlPartDescriptor>>().InTransientScope();
            Bind<IConditionalDataEndpointMappingElementCreator>().To<ConditionalDataEndpointMappingElementCreator<View, EmptyDataEndpointIdentifier, ViewMappingInCustomXmlPartDescriptor>>().InTransientScope();
        }
    }
}
