/*
 * Ninject module that registers the document variable endpoint type: a legacy configuration
 * reader, plus the generic conditional mapping reader and element creator, both closed over
 * DocumentVariableMappingInCustomXmlPartDescriptor.
 */
using Ninject;
using Ninject.Modules;
using Melrotra.Documents.DataEndpoints.DocumentVariables.Mapping;
using Melrotra.Documents.DataEndpoints.Mappings;
using Melrotra.Documents.DataEndpoints.Mappings.Compatibility;

namespace Melrotra.Documents.DataEndpoints.DocumentVariables
{
    public class DocumentVariablesModule : NinjectModule
    {
        public override void Load()
        {
            // No scope is given here, so Ninject's default transient scope applies, the same as
            // the explicit InTransientScope on the other two bindings.
            Bind<ILegacyDataEndpointMappingsDocumentConfigurationReader>().To<LegacyDocumentVariableMappingDocumentConfigurationReader>();
            Bind<IConditionalDataEndpointMappingReader>().To<ConditionalDataEndpointMappingReader<DocumentVariable,
                NameDataEndpointIdentifier,
                DocumentVariableMappingInCustomXmlPartDescriptor>>().InTransientScope();
            Bind<IConditionalDataEndpointMappingElementCreator>()
                .To<ConditionalDataEndpointMappingElementCreator<DocumentVariable, NameDataEndpointIdentifier,
                    DocumentVariableMappingInCustomXmlPartDescriptor>>()
                .InTransientScope();
        }
    }
}
