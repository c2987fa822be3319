/*
 * Drives one document through a fixed pipeline. It reads the master property sets and data
 * endpoint mappings stored in the document, runs the mappings for the first and provide-data
 * states, and merges the statement's master properties. It then evaluates content functions,
 * inserts smart contents and applies the statement's endpoint and content control values. Next it
 * produces one document per requested view: the first is the input document and the rest are
 * clones taken at that point. Each view gets receive-data and output mappings, pictures,
 * applicables and a field update, and then has its settings, master properties and mappings
 * written back. Function evaluators read the document state, output type, active view and value
 * context through shared holder objects that the processor sets before each step, so the call
 * order controls what functions see. Steps wrapped in Safe log a failure, raise
 * ProcessingErrorOccurred and let the pipeline continue.
 */
using Melrotra.Documents.DataEndpoints.Mapping.Reading;
using Melrotra.Documents.DataEndpoints.Mapping.Updating;
using Melrotra.Documents.DataEndpoints.Mapping.Writing;
using Melrotra.Documents.DataEndpoints.Mappings;
using Melrotra.Documents.DataEndpoints.RichTextContentControls.Mapping.RichTextContentInDocument.Loading;
using Melrotra.Documents.DataEndpoints.Updating;
using Melrotra.Documents.DocumentFunctions.Applying;
using Melrotra.Documents.DocumentFunctions.Evaluating;
using Melrotra.Documents.DocumentFunctions.InsertContent;
using Melrotra.Documents.DocumentFunctions.Value;
using Melrotra.Documents.DocumentSettings.Accessing;
using Melrotra.Documents.Instruction;
using Melrotra.Documents.MasterProperties;
using Melrotra.Documents.MasterProperties.Accessing;
using Melrotra.Documents.MasterProperties.Instruction;
using Melrotra.Documents.MasterProperties.Merging;
using Melrotra.Documents.Pictures.Updating;
using Melrotra.Documents.SectionFormats;
using Melrotra.Documents.SmartContents;
using Melrotra.Documents.SmartContents.Inserting;
using Melrotra.Documents.SmartContents.SmartContentDocumentFunctionEvaluating;
using Melrotra.Documents.ContentDocumentFunctions.Replacing;
using Melrotra.Documents.Views;
using Melrotra.Functions.Evaluating;
using Melrotra.Functions.Replacing;
using Melrotra.IO.PathResolving;
using Melrotra.IO.PathResolving.Resolving;
using Melrotra.Languages;
using Melrotra.Logging;
using Melrotra.MasterProperties;
using Melrotra.Translations;
using System;
using System.Collections.Generic;
using System.Linq;
using Aspose.Words;
using Aspose.Words.Markup;
using Melrotra.IO;
using Appccelerate.IO;
using Appccelerate.Events;
using Appccelerate.EventBroker;
using Melrotra.Documents.DocumentFunctions;
using Castle.Core.Internal;

namespace Melrotra.Documents.DocumentProcessing
{
    /// <summary>
    /// Apart from injected services, the only fields are the four context objects below. Everything
    /// tied to one document is created inside Process and passed down as arguments.
    /// </summary>
    public class DocumentProcessor : IDocumentProcessor
    {
        private readonly MasterPropertyReader masterPropertyReader;
        private readonly IPicturesUpdaterFactory picturesUpdaterFactory;
        private readonly IDocumentSettingsAccessFactory documentSettingsAccessFactory;
        private readonly IMasterPropertySetsInDocumentAccessFactory masterPropertySetsInDocumentAccessFactory;
        private readonly IMasterPropertySetsMergerFactory masterPropertySetsMergerFactory;
        private readonly ILogger logger;
        private readonly IDataEndpointUpdaterFactory dataEndpointUpdaterFactory;
        private readonly IDataEndpointMappingUpdaterFactory dataEndpointMappingUpdaterFactory;
        private readonly IDataEndpointMappingReaderFactory dataEndpointMappingReaderFactory;
        private readonly ISmartContentInserterFactory smartContentInserterFactory;
        private readonly IDocumentFunctionEvaluatorFactory documentFunctionEvaluatorFactory;
        private readonly ITranslator translator;
        private readonly ITextFunctionReplacerFactory textFunctionReplacerFactory;
        private readonly IPathResolverFactory pathResolverFactory;
        private readonly IApplicableEvaluatorFactory applicableEvaluatorFactory;
        private readonly IDataEndpointMappingWriterFactory dataEndpointMappingWriterFactory;
        private readonly ISmartContentDocumentFunctionEvaluatorFactory smartContentDocumentFunctionEvaluatorFactory;
        private readonly IContentDocumentFunctionReplacerFactory contentDocumentFunctionReplacerFactory;
        private readonly IRichTextContentInDocumentLoaderFactory richTextContentInDocumentLoaderFactory;
        private readonly IBookmarkNameGenerator bookmarkNameGenerator;
        private readonly IFileSystem fileSystem;

        /// <summary>
        /// Created once per processor and handed to every function evaluator and mapping updater
        /// this instance builds. Their values therefore carry over between steps and between
        /// Process calls on the same instance. Evaluators read functionEvaluatingStateHost lazily,
        /// so setting it changes what later evaluations see.
        /// </summary>
        private readonly FunctionEvaluatingStateHost functionEvaluatingStateHost;
        private readonly ValueEvaluableContext valueEvaluableContext;
        private readonly ActiveViewContext activeViewContext;
        private readonly SectionFormatContext sectionFormatContext;

        /// <summary>
        /// Initialised with an empty handler, so Safe can raise it without a null check when nobody
        /// subscribes. The attribute publishes it on the named event broker topic.
        /// </summary>
        [EventPublication("topic://ProcessingErrorOccurred")]
        public event EventHandler<EventArgs<Exception>> ProcessingErrorOccurred = (e, s) => { };

        public DocumentProcessor(
            MasterPropertyReader masterPropertyReader, 
            IPicturesUpdaterFactory picturesUpdaterFactory, 
            IDocumentSettingsAccessFactory documentSettingsAccessFactory, 
            IMasterPropertySetsInDocumentAccessFactory masterPropertySetsInDocumentAccessFactory, 
            IMasterPropertySetsMergerFactory masterPropertySetsMergerFactory, 
            ILogger logger, 
            IDataEndpointUpdaterFactory dataEndpointUpdaterFactory, 
            IDataEndpointMappingUpdaterFactory dataEndpointMappingUpdaterFactory, 
            IDataEndpointMappingReaderFactory dataEndpointMappingReaderFactory, 
            ISmartContentInserterFactory smartContentInserterFactory, 
            IDocumentFunctionEvaluatorFactory documentFunctionEvaluatorFactory, 
            ITranslator translator, 
            ITextFunctionReplacerFactory textFunctionReplacerFactory, 
            IPathResolverFactory pathResolverFactory, 
            IApplicableEvaluatorFactory applicableEvaluatorFactory, 
            IDataEndpointMappingWriterFactory dataEndpointMappingWriterFactory,
            ISmartContentDocumentFunctionEvaluatorFactory smartContentDocumentFunctionEvaluatorFactory,
            IContentDocumentFunctionReplacerFactory contentDocumentFunctionReplacerFactory,
            IRichTextContentInDocumentLoaderFactory richTextContentInDocumentLoaderFactory,
            IBookmarkNameGenerator bookmarkNameGenerator,
            IFileSystem fileSystem)
        {
            this.masterPropertyReader = masterPropertyReader;
            this.picturesUpdaterFactory = picturesUpdaterFactory;
            this.documentSettingsAccessFactory = documentSettingsAccessFactory;
            this.masterPropertySetsInDocumentAccessFactory = masterPropertySetsInDocumentAccessFactory;
            this.masterPropertySetsMergerFactory = masterPropertySetsMergerFactory;
            this.logger = logger;
            this.dataEndpointUpdaterFactory = dataEndpointUpdaterFactory;
            this.dataEndpointMappingUpdaterFactory = dataEndpointMappingUpdaterFactory;
            this.dataEndpointMappingReaderFactory = dataEndpointMappingReaderFactory;
            this.smartContentInserterFactory = smartContentInserterFactory;
            this.documentFunctionEvaluatorFactory = documentFunctionEvaluatorFactory;
            this.translator = translator;
            this.textFunctionReplacerFactory = textFunctionReplacerFactory;
            this.pathResolverFactory = pathResolverFactory;
            this.applicableEvaluatorFactory = applicableEvaluatorFactory;
            this.dataEndpointMappingWriterFactory = dataEndpointMappingWriterFactory;
            this.smartContentDocumentFunctionEvaluatorFactory = smartContentDocumentFunctionEvaluatorFactory;
            this.contentDocumentFunctionReplacerFactory = contentDocumentFunctionReplacerFactory;
            this.richTextContentInDocumentLoaderFactory = richTextContentInDocumentLoaderFactory;
            this.bookmarkNameGenerator = bookmarkNameGenerator;
            this.fileSystem = fileSystem;

            functionEvaluatingStateHost = new FunctionEvaluatingStateHost();
            valueEvaluableContext = new ValueEvaluableContext();
            activeViewContext = new ActiveViewContext();
            sectionFormatContext = new SectionFormatContext();
        }

        public DocumentProcessorResult Process(
            Document document,
            Optional<DocumentState> firstState,
            IStatement statement,
            StatementMetadata statementMetadata,
            IEnumerable<IMasterPropertySourceData> masterPropertiesOfSolution,
            ILanguageContext languageContext,
            IEnvironmentFolder environmentFolder,
            IReadOnlyList<AbsoluteFolderPath> smartContentFolders,
            CustomShortcuts customShortcuts,
            string solutionIdentification,
            string pageSelectIdentification)
        {
            // The lambda returns the same input document on every access; clones made later for
            // extra views get their own dependency.
            var documentDependency = new RuntimeContainerDependency<Document>(() => document);
            // Starts empty and is filled from the document below. The evaluator created next keeps
            // this host object, so it sees any sets assigned to it afterwards.
            var masterPropertySetsHost = new MasterPropertySetsHost();

            var documentFunctionEvaluator = CreateDocumentFunctionEvaluator(documentDependency, languageContext, masterPropertySetsHost);
            var textFunctionReplacer = textFunctionReplacerFactory.Create(documentFunctionEvaluator);
            var pathResolver = pathResolverFactory.Create(environmentFolder, customShortcuts);
            var richTextContentInDocumentLoader = richTextContentInDocumentLoaderFactory.Create(pathResolver, documentFunctionEvaluator);

            // If loading fails, Safe returns null and the host holds null.
            masterPropertySetsHost.MasterPropertySets = LoadMasterPropertySetsFromDocument(documentDependency);
            // The template's own mappings. Smart content insertion merges more into this same
            // collection, and every view writes the combined set back.
            var dataEndpointMappings = new DataEndpointMappings(ReadDataEndpointMappings(documentDependency));

            // Runs before the first mapping pass so functions evaluated there see the view stored
            // in the document.
            SetActiveViewContextFromDocument(documentDependency);
            // firstState may be unset; then this pass returns early and only the ProvideData pass
            // below runs.
            UpdateDataEndpointMappings(firstState, OutputType.Undefined, documentDependency, dataEndpointMappings, textFunctionReplacer, pathResolver, statementMetadata, richTextContentInDocumentLoader, masterPropertySetsHost);
            UpdateDataEndpointMappings(DocumentState.ProvideData, OutputType.Undefined, documentDependency, dataEndpointMappings, textFunctionReplacer, pathResolver, statementMetadata, richTextContentInDocumentLoader, masterPropertySetsHost);
            
            // Replaces the host's sets with the result of merging the statement's master
            // properties with those loaded from the document; later evaluations read the merged
            // sets through the same host.
            masterPropertySetsHost.MasterPropertySets = MergeMasterPropertySetsFromInstruction(statement, masterPropertiesOfSolution, masterPropertySetsHost, languageContext.Language);

            EvaluateDocumentFunctionsInTargetDocument(documentDependency, documentFunctionEvaluator);
            // Smart contents are inserted after the target's own document functions are evaluated
            // and before endpoint and content control values are applied.
            LoadAndInsertSmartContents(document, statement, documentFunctionEvaluator, pathResolver, languageContext, smartContentFolders, statementMetadata, documentDependency, dataEndpointMappings);
            UpdateDataEndpoints(statement, documentDependency, statementMetadata);
            // The picture loader resolves paths through the same resolver used for the rest of
            // this run.
            UpdateContentControls(statement, documentDependency, new PictureLoader(fileSystem, pathResolver));

            var result = new DocumentProcessorResult();
            // Captured before the loop because ProcessView overwrites activeViewContext.Current
            // with each view. UseDocumentView entries must get the view stored in the document,
            // not the view left by the previous iteration.
            var originalActiveView = activeViewContext.Current;
            // All contexts, clones included, are built before any view is processed, so every view
            // starts from the same document state.
            var viewProcessingContexts = CreateViewProcessingContext(statement.Outputs.Views.Count(), documentDependency, languageContext, textFunctionReplacer, richTextContentInDocumentLoader, pathResolver, masterPropertySetsHost);
            foreach (var documentView in statement.Outputs.Views)
            {
                // Dequeue order matches enqueue order, so the first view gets the input document
                // and each later view its own clone.
                var viewProcessingContext = viewProcessingContexts.Dequeue();
                var view = documentView == Views.View.UseDocumentView ? originalActiveView : documentView;
                // The document is registered before processing; the result holds the same object,
                // which ProcessView then changes in place.
                result.AddDocumentWithOutput(viewProcessingContext.DocumentDependency.Value, view, statement.Outputs.GetOutputTargets(documentView));
                ProcessView(viewProcessingContext.DocumentDependency, view, languageContext, dataEndpointMappings, viewProcessingContext.TextFunctionReplacer, pathResolver, solutionIdentification, viewProcessingContext.MasterPropertySetsHost, viewProcessingContext.RichTextContentInDocumentLoader, statementMetadata, pageSelectIdentification);
            }

            return result;
        }

        /// <summary>
        /// Falls back to the built-in view when the stored settings carry no view. This is not
        /// wrapped in Safe, so an exception here is not caught in this class.
        /// </summary>
        private void SetActiveViewContextFromDocument(RuntimeContainerDependency<Document> documentDependency)
        {
            var documentSettingsLoader = documentSettingsAccessFactory.CreateLoader(documentDependency);
            var documentSettings = documentSettingsLoader.LoadDocumentSettings();

            activeViewContext.Current = documentSettings.View.Set ? documentSettings.View.Value : Views.View.BuiltIn;
        }

        /// <summary>
        /// Sets the active view first so every mapping and function in this pass sees it.
        /// Receive-data mappings run before pictures and applicables, and the output/export
        /// mappings run after them. Fields are updated after all content changes so their results
        /// are computed from the final content. The saves come last, so the stored settings, master
        /// properties and mappings describe the processed document.
        /// </summary>
        private void ProcessView(
            RuntimeContainerDependency<Document> documentDependencyWithView,
            View view,
            ILanguageContext languageContext,
            DataEndpointMappings dataEndpointMappings,
            ITextFunctionReplacer textDocumentFunctionReplacer,
            IPathResolver pathResolver,
            string solutionIdentification,
            MasterPropertySetsHost masterPropertySetsHost,
            IRichTextContentInDocumentLoader richTextContentInDocumentLoader,
            StatementMetadata statementMetadata,
            string pageSelectIdentification)
        {
            activeViewContext.Current = view;
            UpdateDataEndpointMappings(DocumentState.ReceiveData, OutputType.Undefined, documentDependencyWithView, dataEndpointMappings, textDocumentFunctionReplacer, pathResolver, statementMetadata, richTextContentInDocumentLoader, masterPropertySetsHost);
            UpdatePictures(documentDependencyWithView, textDocumentFunctionReplacer, pathResolver);
            EvaluateApplicables(documentDependencyWithView.Value);
            UpdateDataEndpointMappings(DocumentState.Output, OutputType.Export, documentDependencyWithView, dataEndpointMappings, textDocumentFunctionReplacer, pathResolver, statementMetadata, richTextContentInDocumentLoader, masterPropertySetsHost);
            UpdateDocumentFields(documentDependencyWithView.Value);
            SaveDocumentSettings(solutionIdentification, documentDependencyWithView, languageContext, pageSelectIdentification);
            SaveMasterPropertySets(documentDependencyWithView, masterPropertySetsHost);
            SaveDataEndpointMappings(documentDependencyWithView, dataEndpointMappings);
        }

        private void EvaluateDocumentFunctionsInTargetDocument(RuntimeContainerDependency<Document> runtimeDocument, IFunctionEvaluator documentFunctionEvaluator)
        {
            // Uses the evaluator bound to the input document, so functions see its master property
            // sets and the shared contexts.
            contentDocumentFunctionReplacerFactory.Create(documentFunctionEvaluator).ReplaceDocumentFunctionsIn(runtimeDocument);
        }

        /// <summary>
        /// Collects smart contents in two groups and inserts them in this order: first those
        /// referenced inside the document, then those listed in the statement. Each content is
        /// evaluated into one or more aggregated contents. The mappings embedded in each of those
        /// are merged into the shared collection before insertion, so the later view passes and the
        /// final save include them.
        /// </summary>
        private void LoadAndInsertSmartContents(
            Document document,
            IStatement statement,
            IFunctionEvaluator documentFunctionEvaluator,
            IPathResolver pathResolver,
            ILanguageContext languageContext,
            IReadOnlyList<AbsoluteFolderPath> smartContentFolders,
            StatementMetadata statementMetadata,
            RuntimeContainerDependency<Document> documentDependency,
            DataEndpointMappings dataEndpointMappings)
        {
            var smartContentsLoader = smartContentInserterFactory.CreateLoader(languageContext, pathResolver, statementMetadata);
            var smartContentDocumentFunctionEvaluator = smartContentDocumentFunctionEvaluatorFactory.Create(documentFunctionEvaluator, valueEvaluableContext, smartContentsLoader, bookmarkNameGenerator);

            var gatheredSmartContents = GatherNestedSmartContents(document);
            var allSmartContents = new List<Content>();

            allSmartContents.AddRange(gatheredSmartContents);
            allSmartContents.AddRange(statement.Contents);

            var smartContentInserter = smartContentInserterFactory.CreateInserter(documentFunctionEvaluator, valueEvaluableContext, languageContext, documentDependency);
            foreach (var content in allSmartContents)
            {
                // Not wrapped in Safe: an exception from evaluation leaves this method and
                // Process.
                var aggregatedContents = smartContentDocumentFunctionEvaluator.Evaluate(content, smartContentFolders);
                foreach (var aggregatedContent in aggregatedContents)
                {
                    var data = aggregatedContent;
                    var mappings = ReadDataEndpointMappings(new RuntimeContainerDependency<Document>(() => data.AsposeDocument));
                    dataEndpointMappings.MergeMappings(mappings);
                }

                // A failed insertion is logged and reported, and the loop continues with the next
                // content.
                Safe(() => { smartContentInserter.InsertContents(aggregatedContents, isCalledFromSmartTemplateUpdater: false); });
            }
        }

        private IEnumerable<Content> GatherNestedSmartContents(Document document)
        {
            var gatherer = new SmartContentGatherer();
            // The evaluator walks the document's applicables and hands each smart content it finds
            // to the gatherer's Add.
            applicableEvaluatorFactory.GetSmartContentApplicableEvaluator(gatherer).EvaluateApplicables(document);
            return gatherer.GatheredSmartContents;
        }

        /// <summary>
        /// Writes the merged mappings, including those taken from inserted smart contents, into the
        /// view's document. An exception from the writer is not caught here.
        /// </summary>
        private void SaveDataEndpointMappings(RuntimeContainerDependency<Document> documentDependency, IDataEndpointMappings dataEndpointMappings)
        {
            var dataEndpointMappingWriter = dataEndpointMappingWriterFactory.Create(documentDependency);
            dataEndpointMappingWriter.Write(dataEndpointMappings);
        }

        private void SaveMasterPropertySets(
            RuntimeContainerDependency<Document> documentDependency,
            MasterPropertySetsHost masterPropertySetsHost)
        {
            var masterPropertySetsSaver = masterPropertySetsInDocumentAccessFactory.CreateSaver(documentDependency);
            // A failed save is logged and reported; the view's remaining steps still run.
            Safe(() => masterPropertySetsSaver.Save(masterPropertySetsHost.MasterPropertySets));
        }

        private void SaveDocumentSettings(
            string solutionIdentification,
            RuntimeContainerDependency<Document> documentDependency,
            ILanguageContext languageContext,
            string pageSelect)
        {
            var documentSettingsSaver = documentSettingsAccessFactory.CreateSaver(documentDependency);
            // Persists the solution identification, language, the view currently held by
            // activeViewContext and the page selection.
            Safe(() => documentSettingsSaver.SaveDocumentSettings(solutionIdentification, languageContext.Language, activeViewContext.Current, pageSelect));
        }

        private void UpdateDocumentFields(Document document)
        {
            // Aspose recomputes field results across the whole document; a failure is logged
            // rather than thrown.
            Safe(document.UpdateFields);
        }

        private void EvaluateApplicables(Document document)
        {
            var applicableEvaluator = applicableEvaluatorFactory.GetDocumentApplicableEvaluator();
            // The evaluator comes from the factory without per-view arguments and is applied to
            // the view's document.
            Safe(() => applicableEvaluator.EvaluateApplicables(document));
        }

        private void UpdatePictures(
            RuntimeContainerDependency<Document> documentDependency,
            ITextFunctionReplacer textFunctionReplacer,
            IPathResolver pathResolver)
        {
            // Uses the view's own text function replacer together with the shared path resolver.
            var picturesUpdater = picturesUpdaterFactory.Create(documentDependency, textFunctionReplacer, pathResolver);
            Safe(picturesUpdater.UpdatePictures);
        }

        /// <summary>
        /// Sets the shared state host before creating the updater. The evaluators built in Process
        /// read State and OutputType through lambdas at evaluation time, so the mappings run under
        /// the values set here. An unset state returns before touching the host, which then keeps
        /// whatever the previous pass set.
        /// </summary>
        private void UpdateDataEndpointMappings(
            Optional<DocumentState> documentState,
            OutputType outputType,
            RuntimeContainerDependency<Document> documentDependency,
            IDataEndpointMappings dataEndpointMappings,
            ITextFunctionReplacer textFunctionReplacer,
            IPathResolver pathResolver,
            StatementMetadata statementMetadata,
            IRichTextContentInDocumentLoader richTextContentInDocumentLoader,
            MasterPropertySetsHost masterPropertySetsHost)
        {
            if (!documentState.Set) return;

            functionEvaluatingStateHost.State = documentState.Value;
            functionEvaluatingStateHost.OutputType = outputType;

            var dataEndpointMappingUpdater =
                dataEndpointMappingUpdaterFactory.Create(
                    documentDependency,
                    textFunctionReplacer,
                    masterPropertySetsHost,
                    sectionFormatContext, 
                    pathResolver, 
                    activeViewContext, 
                    richTextContentInDocumentLoader, 
                    statementMetadata);

            dataEndpointMappingUpdater.ExecuteMappings(dataEndpointMappings);
        }

        private void UpdateDataEndpoints(IStatement createDocumentStatement, RuntimeContainerDependency<Document> documentDependency, StatementMetadata statementMetadata)
        {
            // Applies the statement's data endpoint values to the document; exceptions are not
            // caught here.
            var dataEndpointUpdater = dataEndpointUpdaterFactory.Create(documentDependency, statementMetadata);
            dataEndpointUpdater.Update(createDocumentStatement);
        }

        /// <summary>
        /// Plain text values are first published to valueEvaluableContext, so function evaluations
        /// that run later, such as the view mapping passes, can look them up by tag. Then every
        /// control carrying a tag receives that text. A tag with no matching control changes
        /// nothing.
        /// </summary>
        private void UpdateContentControls(IStatement createDocumentStatement, RuntimeContainerDependency<Document> documentDependency, PictureLoader pictureLoader)
        {
            var plainTextTargetValues = createDocumentStatement.GetContentControls<ContentPlainText>().Select(x => new NamedValue(x.ContentControlTag, x.Text)).ToList();
            valueEvaluableContext.SetContext(plainTextTargetValues);
            foreach (var plainText in createDocumentStatement.GetContentControls<ContentPlainText>())
            {
                var plainTextContentControls = documentDependency.Value.FindPlainTextContentControls(plainText.ContentControlTag);

                plainTextContentControls.ForEach(x =>
                {
                    // CrLf pairs become Aspose line break characters, so a multi-line value is
                    // written with soft line breaks instead of carriage return and line feed
                    // pairs.
                    var text = plainText.Text.Replace(ControlChar.CrLf, ControlChar.LineBreak);
                    x.SetText(text);
                });
            }

            foreach (var pictureContentControl in createDocumentStatement.GetContentControls<ContentPicture>())
            {
                var pictureContentControls = documentDependency.Value.FindPictureContentControls(pictureContentControl.ContentControlTag);
                var loadPictureResult = pictureLoader.Load(pictureContentControl);
                // A picture that fails to load is skipped, and the controls with its tag are left
                // unchanged.
                if (loadPictureResult.Loaded == false) continue;

                var image = loadPictureResult.Value;
                // A missing ratio gives null and unparsable text gives float.MinValue; see
                // ConvertScaleRatio.
                var heightScaleRatio = ConvertScaleRatio(pictureContentControl.HeightScaleRation);
                var widthScaleRatio = ConvertScaleRatio(pictureContentControl.WidthScaleRation);

                pictureContentControls.ForEach(x =>
                {
                    // The same loaded image is set into every control found for the tag.
                    x.SetImageContent(image, heightScaleRatio, widthScaleRatio);
                });
            }
        }

        /// <summary>
        /// Turns percentage text into a factor: it takes the part before the first '%' and divides
        /// it by 100, so "50%" gives 0.5 and "150" gives 1.5. Null yields null. Text that
        /// float.Parse rejects, including an empty string or "%", yields float.MinValue instead of
        /// throwing. Parsing uses the current culture's number format.
        /// </summary>
        private float? ConvertScaleRatio(string targetText)
        {
            float? ratio;
            try
            {
                if (targetText == null) return null;
                ratio = float.Parse(targetText.Split('%')[0]) / 100.00f;
            }
            catch (Exception)
            {
                ratio = float.MinValue;
            }

            return ratio;
        }

        private IEnumerable<MasterPropertySet> MergeMasterPropertySetsFromInstruction(
            IStatement statement,
            IEnumerable<IMasterPropertySourceData> masterPropertiesOfSolution,
            MasterPropertySetsHost masterPropertySetsHost,
            Language language)
        {
            // On failure Safe returns null, and that null is passed to the merger as it is.
            var masterPropertiesFromInstruction = Safe(() => masterPropertyReader.Read(statement, masterPropertiesOfSolution, language));
            var masterPropertySetsMerger = masterPropertySetsMergerFactory.CreateMerger();
            // If merging fails, the caller assigns null to the host for the rest of the run.
            return Safe(() => masterPropertySetsMerger.Merge(masterPropertiesFromInstruction, masterPropertySetsHost.MasterPropertySets));
        }

        private IReadOnlyCollection<ConditionalMapping> ReadDataEndpointMappings(
            RuntimeContainerDependency<Document> documentDependency)
        {
            var dataEndpointMappingReader = dataEndpointMappingReaderFactory.Create(documentDependency);
            // A failed read is reported and yields null instead of a collection.
            return Safe(() => dataEndpointMappingReader.Read());
        }

        private IReadOnlyCollection<MasterPropertySet> LoadMasterPropertySetsFromDocument(
            RuntimeContainerDependency<Document> documentDependency)
        {
            var masterPropertySetsLoader = masterPropertySetsInDocumentAccessFactory.CreateLoader(documentDependency);
            return Safe(() => masterPropertySetsLoader.Load());
        }

        private IFunctionEvaluator CreateDocumentFunctionEvaluator(
            RuntimeContainerDependency<Document> documentDependency,
            ILanguageContext languageContext,
            MasterPropertySetsHost masterPropertySetsHost)
        {
            // State and output type are wrapped in lambdas so the evaluator reads the host's
            // current values at each evaluation, not the values it had when created.
            return documentFunctionEvaluatorFactory.Create(
                documentDependency,
                masterPropertySetsHost,
                new RuntimeContainerDependency<DocumentState>(() => functionEvaluatingStateHost.State),
                new RuntimeContainerDependency<OutputType>(() => functionEvaluatingStateHost.OutputType),
                languageContext,
                translator,
                valueEvaluableContext,
                activeViewContext,
                sectionFormatContext,
                sectionFormatContext);
        }

        /// <summary>
        /// Builds one context per view. The first reuses the input document and the objects already
        /// created for it. Each further context gets a clone of the document in its current state,
        /// a deep copy of the master property sets, and a new evaluator, replacer and loader bound
        /// to the clone. For three views this yields the original plus two clones. With zero views
        /// the queue still holds the original entry, but Process dequeues nothing.
        /// </summary>
        private Queue<ViewProcessingContext> CreateViewProcessingContext(
            int viewCount,
            RuntimeContainerDependency<Document> documentDependency,
            ILanguageContext languageContext,
            ITextFunctionReplacer textFunctionReplacer,
            IRichTextContentInDocumentLoader richTextContentInDocumentLoader,
            IPathResolver pathResolver,
            MasterPropertySetsHost masterPropertySetsHost)
        {
            var viewProcessingContexts = new Queue<ViewProcessingContext>();
            viewProcessingContexts.Enqueue(new ViewProcessingContext(documentDependency, textFunctionReplacer, masterPropertySetsHost, richTextContentInDocumentLoader));
            for (int i = 1; i < viewCount; ++i)
            {
                var documentClone = documentDependency.Value.Clone();
                // documentClone is a fresh local in each iteration, so each lambda returns its own
                // clone.
                var clonedDocumentDependency = new RuntimeContainerDependency<Document>(() => documentClone);
                
                // A deep copy keeps one view's master property changes out of the sets that other
                // views save.
                var clonedMasterPropertySetsHost = DeepCloneMasterPropertySets(masterPropertySetsHost);

                var clonedDocumentFunctionEvaluator = CreateDocumentFunctionEvaluator(clonedDocumentDependency, languageContext, clonedMasterPropertySetsHost);
                var clonedTextFunctionReplacer = textFunctionReplacerFactory.Create(clonedDocumentFunctionEvaluator);
                var clonedRichTextContentInDocumentLoader = richTextContentInDocumentLoaderFactory.Create(pathResolver, clonedDocumentFunctionEvaluator);
                
                viewProcessingContexts.Enqueue(new ViewProcessingContext(clonedDocumentDependency, clonedTextFunctionReplacer, clonedMasterPropertySetsHost, clonedRichTextContentInDocumentLoader));
            }

            return viewProcessingContexts;
        }

        private static MasterPropertySetsHost DeepCloneMasterPropertySets(MasterPropertySetsHost masterPropertySetsHost)
        {
            var clonedMasterPropertySetsHost = new MasterPropertySetsHost();
            var cloner = new MasterPropertySetCloner();
            clonedMasterPropertySetsHost.MasterPropertySets = cloner.DeepClone(masterPropertySetsHost.MasterPropertySets);
            return clonedMasterPropertySetsHost;
        }

        /// <summary>
        /// Logs the exception, raises ProcessingErrorOccurred and returns normally, so the calling
        /// step continues as if the action had finished.
        /// </summary>
        private void Safe(Action action)
        {
            try
            {
                action();
            }
            catch (Exception exception)
            {
                logger.LogExceptionOfProcessingStep(exception);
                ProcessingErrorOccurred(this, new EventArgs<Exception>(exception));
            }
        }

        /// <summary>
        /// Same handling as above, but on failure it returns default(TResult), which is null for
        /// reference types; callers pass that null on.
        /// </summary>
        private TResult Safe<TResult>(Func<TResult> action)
        {
            try
            {
                return action();
            }
            catch (Exception exception)
            {
                logger.LogExceptionOfProcessingStep(exception);
                ProcessingErrorOccurred(this, new EventArgs<Exception>(exception));
            }

            return default;
        }

        /// <summary>
        /// Collects, in the order reported, every smart content passed to Add by the applicable
        /// evaluator.
        /// </summary>
        private class SmartContentGatherer : ISmartContentGatherer
        {
            private readonly List<Content> gatheredSmartContents = new List<Content>();
            public List<Content> GatheredSmartContents => gatheredSmartContents;

            public void Add(Content content)
            {
                GatheredSmartContents.Add(content);
            }
        }

        /// <summary>
        /// Bundles a view's document with the replacer, master property host and loader bound to
        /// it, so a view never uses an evaluator tied to another view's document.
        /// </summary>
        private class ViewProcessingContext
        {
            public ViewProcessingContext(
                RuntimeContainerDependency<Document> documentDependency,
                ITextFunctionReplacer textFunctionReplacer,
                MasterPropertySetsHost masterPropertySetsHost,
                IRichTextContentInDocumentLoader richTextContentInDocumentLoader)
            {
                DocumentDependency = documentDependency;
                TextFunctionReplacer = textFunctionReplacer;
                MasterPropertySetsHost = masterPropertySetsHost;
                RichTextContentInDocumentLoader = richTextContentInDocumentLoader;
            }

            public RuntimeContainerDependency<Document> DocumentDependency { get; private set; }
            public ITextFunctionReplacer TextFunctionReplacer { get; private set; }
            public MasterPropertySetsHost MasterPropertySetsHost { get; private set; }
            public IRichTextContentInDocumentLoader RichTextContentInDocumentLoader { get; private set; }
        }

        /// <summary>
        /// A mutable holder read through lambdas by every evaluator this processor creates. Within
        /// this class, UpdateDataEndpointMappings is the only method that sets it.
        /// </summary>
        private class FunctionEvaluatingStateHost
        {
            public DocumentState State { get; set; }

            public OutputType OutputType { get; set; }
        }
    }
}
