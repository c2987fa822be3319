/*
 * Registers the Media-typed conditional mapping reader and element creator as transient Ninject
 * bindings; both use MediaMappingInCustomXmlPartDescriptor for tag names and conversion.
 */
using Ninject.Modules;
using Melrotra.Documents.DataEndpoints.Mappings;
using Melrotra.Documents.DataEndpoints.Media.Mapping;

namespace Melrotra.Documents.DataEndpoints.Media
{
    public class MediaModule : NinjectModule
    {
        public override void Load()
        {
            // Bind adds to the bindings other modules make for the same interface rather than
            // replacing them.
            Bind<IConditionalDataEndpointMappingReader>().To<ConditionalDataEndpointMappingReader<Media, NameDataEndpointIdentifier, MediaMappingInCustomXmlPartDescriptor>>().InTransientScope();
            Bind<IConditionalDataEndpointMappingElementCreator>().To<ConditionalDataEndpointMappingElementCreator<Media, NameDataEndpointIdentifier, MediaMappingInCustomXmlPartDescriptor>>().InTransientScope();
        }
    }
}
