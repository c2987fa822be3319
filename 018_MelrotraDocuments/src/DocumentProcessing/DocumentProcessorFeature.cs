/*
 * Declares what document processing needs from the container: the features it depends on, its own
 * modules and the event broker extension. The needed features cover document function evaluation,
 * text function replacing, data endpoint updating and mapping, smart content and picture handling,
 * master properties, path resolving, document settings and loading rich text content documents.
 * DocumentProcessorModule binds the processor itself, and LoggerModule and MasterPropertyModule
 * are added alongside it.
 */
namespace Melrotra.Documents.DocumentProcessing
{
    using Melrotra.Documents.DataEndpoints.Updating;
    using Melrotra.Documents.DocumentFunctions.Applying;
    using Melrotra.Documents.DocumentFunctions.Evaluating;
    using Melrotra.Documents.DocumentProcessing;
    using Melrotra.Documents.DocumentSettings.Accessing;
    using Melrotra.Documents.MasterProperties;
    using Melrotra.Documents.MasterProperties.Accessing;
    using Melrotra.Documents.MasterProperties.Merging;
    using Melrotra.Documents.Pictures.Updating;
    using Melrotra.Documents.SmartContents.Inserting;
    using Melrotra.Documents.SmartContents.SmartContentDocumentFunctionEvaluating;
    using Melrotra.Functions.Replacing;
    using Melrotra.IO.PathResolving.Resolving;
    using Melrotra.Logging;
    using Ninject.Modules;
    using Melrotra.Documents.DataEndpoints.RichTextContentControls.Mapping.RichTextContentInDocument.Loading;
    using Melrotra.Documents.DataEndpoints.Mapping.Reading;
    using Melrotra.Documents.DataEndpoints.Mapping.Writing;
    using Melrotra.Documents.DataEndpoints.Mapping.Updating;

    public class DocumentProcessorFeature : Ninject.Features.Feature
    {
        public override System.Collections.Generic.IEnumerable<Ninject.Features.Feature> NeededFeatures
        {
            get
            {
                yield return new AsposeDocumentFunctionEvaluatorFeature();
                yield return new TextFunctionReplacerFeature();
                // Brings in the data endpoint modifier modules together with the five updating
                // steps bound in DataEndpointUpdaterModule.
                yield return new DataEndpointUpdaterFeature();
                yield return new AsposeDataEndpointMappingUpdaterFeature();
                yield return new AsposeDataEndpointMappingReaderFeature();
                yield return new DataEndpointMappingWriterFeature();
                yield return new SmartContentInserterFeature();
                yield return new PicturesUpdaterFeature();
                yield return new ApplicableEvaluatorFeature();
                yield return new AsposeMasterPropertyInDocumentAccessFeature();
                yield return new MasterPropertySetsMergerFeature();
                yield return new SmartContentDocumentFunctionEvaluatorFeature();
                yield return new PathResolvingFeature();
                yield return new AsposeDocumentSettingsAccessFeature();
                yield return new RichTextContentInDocumentLoaderFeature();
            }
        }

        public override System.Collections.Generic.IEnumerable<INinjectModule> Modules
        {
            get
            {
                // Provides the IDocumentProcessor and IDocumentProcessorFactory bindings.
                yield return new DocumentProcessorModule();
                yield return new LoggerModule();
                yield return new MasterPropertyModule();
            }
        }

        public override System.Collections.Generic.IEnumerable<INinjectModule> NeededExtensions
        {
            get
            {
                // Required because DocumentProcessorModule registers the processor on the global
                // event broker.
                yield return new Ninject.Extensions.AppccelerateEventBroker.EventBrokerModule();
            }
        }
    }
}
