/*
 * Registers the picture content control conditional mapping reader and element creator with
 * Ninject, each closed over PictureContentControl, NameDataEndpointIdentifier and the matching
 * descriptor; this module binds no legacy configuration reader.
 */
using Ninject.Modules;
using Melrotra.Documents.DataEndpoints.Mappings;
using Melrotra.Documents.DataEndpoints.PictureContentControls.Mapping;

namespace Melrotra.Documents.DataEndpoints.PictureContentControls
{
    public class PictureContentControlModule : NinjectModule
    {
        public override void Load()
        {
            // Transient, so each resolution gets a fresh reader.
            Bind<IConditionalDataEndpointMappingReader>().To<ConditionalDataEndpointMappingReader<PictureContentControl, NameDataEndpointIdentifier, PictureContentControlMappingInCustomXmlPartDescriptor>>().InTransientScope();
            Bind<IConditionalDataEndpointMappingElementCreator>().To<ConditionalDataEndpointMappingElementCreator<PictureContentControl, NameDataEndpointIdentifier, PictureContentControlMappingInCustomXmlPartDescriptor>>().InTransientScope();
        }
    }
}
