/*
 * Registers the conditional mapping reader and element creator for rich text content controls.
 * Both are described by RichTextContentControlMappingInCustomXmlPartDescriptor and bound in
 * transient scope.
 */
using Melrotra.Documents.DataEndpoints.Mappings;
using Melrotra.Documents.DataEndpoints.RichTextContentControls.Mapping;
using Ninject.Extensions.Factory;
using Ninject.Modules;


namespace Melrotra.Documents.DataEndpoints.RichTextContentControls
{
  public class RichTextContentControlModule : NinjectModule
  {
    public override void Load()
    {
      Bind<IConditionalDataEndpointMappingReader>().To<ConditionalDataEndpointMappingReader<RichTextContentControl, NameDataEndpointIdentifier, RichTextContentControlMappingInCustomXmlPartDescriptor>>().InTransientScope();
      Bind<IConditionalDataEndpointMappingElementCreator>().To<ConditionalDataEndpointMappingElementCreator<RichTextContentControl, NameDataEndpointIdentifier, RichTextContentControlMappingInCustomXmlPartDescriptor>>().InTransientScope();
    }
  }
}
