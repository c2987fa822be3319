/*
 * Applies an edit statement to an existing document and hands each resulting output to a
 * deliverer. EditDocument validates the statement, loads the Aspose license, loads the document
 * through a resolver aware of the solution's shortcuts, reads its document settings, and only then
 * chooses the language, because the settings supply one of the candidates. After the language is
 * pushed and published, the document processor runs with an unset document state and each output
 * is delivered. Unlike the creator, it neither stamps a creation time nor records a template id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Appccelerate.EventBroker;
using Melrotra.Dcml;
using Melrotra.Dcml.Delivering;
using Melrotra.Dcml.Delivering.Download;
using Melrotra.Dcml.Editing;
using Melrotra.Dcml.Instruction.EditDocuments;
using Melrotra.Dcml.Validation;
using Melrotra.EdcServer.WindowsService.Annotations;
using Melrotra.EdcServer.WindowsService.Delivering;
using Melrotra.Languages;
using Melrotra.Documents;
using Melrotra.Documents.AsposeLicense;
using Melrotra.Documents.DataEndpoints.Mappings;
using Melrotra.Documents.DocumentProcessing;
using Melrotra.Documents.DocumentSettings.Accessing;
using Melrotra.Documents.Instruction;
using Melrotra.Documents.Languages;
using Melrotra.Documents.Loading;
using Melrotra.Documents.MasterProperties;
using Melrotra.Documents.Reporting;
using Melrotra.IO.PathResolving.Resolving;
using Melrotra.SolutionProperties;
using Melrotra.Translations;
using Aspose.Words;
using Melrotra.Configuration;
using Melrotra.Dcml.TemporaryFile;
using Melrotra.Dcml.TemporaryFile.Saving;
using Melrotra.IO.PathResolving;
using Melrotra.Solutions.SolutionParts.DataItems.ChooserRoots;
using Melrotra.Solutions.SolutionParts.DataItems.Shortcuts;

namespace Melrotra.EdcServer.WindowsService.Editing
{
    public class DocumentEditor : IDocumentEditor
    {
        private readonly DcmlStatementValidator statementValidator;
        private readonly IDocumentProcessorFactory documentProcessorFactory;
        private readonly DocumentsSolutionContainer documentsSolutionContainer;
        private readonly AsposeLicenseLoader asposeLicenseLoader;
        private readonly IDocumentLoaderFactory documentLoaderFactory;
        private readonly IDocumentDelivererFactory documentDelivererFactory;
        private readonly ILanguageContextHost languageContextHost;
        private readonly ILanguageContext languageContext;
        private readonly LanguageDecider languageDecider;
        private readonly CurrentThreadCultureChanger currentThreadCultureChanger;
        private readonly IDocumentSettingsAccessFactory documentSettingsStorageFactory;
        private readonly IApplicationConfigurationReader applicationConfigurationReader;
        private readonly ITokenGenerator tokenGenerator;
        private readonly IDateTimeProvider dateTimeProvider;
        private readonly IPathResolverFactory pathResolverFactory;
        private readonly ITemporaryFileFactory temporaryFileFactory;
        private readonly IEnvironmentFolder environmentFolder;
        private readonly ITranslator translator;

        public DocumentEditor(
            DcmlStatementValidator statementValidator,
            IDocumentProcessorFactory documentProcessorFactory,
            DocumentsSolutionContainer documentsSolutionContainer,
            AsposeLicenseLoader asposeLicenseLoader,
            IDocumentLoaderFactory documentLoaderFactory,
            IDocumentDelivererFactory documentDelivererFactory,
            ILanguageContextHost languageContextHost,
            ILanguageContext languageContext,
            LanguageDecider languageDecider,
            CurrentThreadCultureChanger currentThreadCultureChanger,
            IDocumentSettingsAccessFactory documentSettingsStorageFactory,
            IApplicationConfigurationReader applicationConfigurationReader,
            ITokenGenerator tokenGenerator,
            IDateTimeProvider dateTimeProvider,
            IPathResolverFactory pathResolverFactory,
            ITemporaryFileFactory temporaryFileFactory,
            ITranslator translator,
            IEnvironmentFolder environmentFolder)
        {
            this.statementValidator = statementValidator;
            this.documentProcessorFactory = documentProcessorFactory;
            this.documentsSolutionContainer = documentsSolutionContainer;
            this.asposeLicenseLoader = asposeLicenseLoader;
            this.documentLoaderFactory = documentLoaderFactory;
            this.documentDelivererFactory = documentDelivererFactory;
            this.languageContextHost = languageContextHost;
            this.languageContext = languageContext;
            this.languageDecider = languageDecider;
            this.currentThreadCultureChanger = currentThreadCultureChanger;
            this.documentSettingsStorageFactory = documentSettingsStorageFactory;
            this.applicationConfigurationReader = applicationConfigurationReader;
            this.tokenGenerator = tokenGenerator;
            this.dateTimeProvider = dateTimeProvider;
            this.pathResolverFactory = pathResolverFactory;
            this.temporaryFileFactory = temporaryFileFactory;
            this.environmentFolder = environmentFolder;
            this.translator = translator;
        }

        /// <summary>
        /// Published on the event broker topic rather than subscribed to directly; the empty
        /// delegate initializer keeps the invocation from ever meeting a null handler.
        /// </summary>
        [UsedImplicitly]
        [EventPublication("topic://StatementProcessingEventOccurred")]
        public event EventHandler<StatementProcessingEventArgs> DocumentLanguageSet = delegate { };

        /// <summary>
        /// Handles one edit statement; the masterPropertiesOfSolution collection is passed
        /// unchanged to the processor.
        /// </summary>
        public void EditDocument(
            StatementMetadata statementMetadata,
            IEditDocumentStatement editDocumentStatement,
            IEnumerable<IMasterPropertySourceData> masterPropertiesOfSolution)
        {
            // An invalid statement returns silently: nothing is loaded, no language event is
            // raised and nothing is delivered.
            if (!statementValidator.IsValid(editDocumentStatement))
            {
                return;
            }

            // Must come before loading, since the document is opened with Aspose.Words right
            // after.
            LoadAsposeLicense();
            // The same shortcut-aware resolver is used to load the document and by every
            // deliverer.
            IPathResolver solutionAwarePathResolver = pathResolverFactory.Create(environmentFolder, documentsSolutionContainer.ShortcutDataItems.ToCustomShortcuts());
            Document document = LoadDocument(editDocumentStatement, solutionAwarePathResolver, statementMetadata);
            // Wraps the already loaded document in a dependency whose lambda returns that same
            // instance each time, so the settings loader reads the document being edited.
            var documentDependency = new RuntimeContainerDependency<Document>(() => document);
            var documentSettings = LoadDocumentSettings(documentDependency);
            // Candidates in order: the statement's language, then the language stored in the
            // document settings, then the solution default; the settings must therefore be loaded
            // first.
            Language documentLanguage = languageDecider.DecideLanguageByPriorityOrDefault(editDocumentStatement.Language, documentSettings.Language, documentsSolutionContainer.DefaultLanguage);
            SetLanguageContextAndCurrentThreadCulture(documentLanguage, statementMetadata);

            // The document state is passed as not set, where DocumentCreator passes
            // DocumentState.New; chooser roots are reduced to absolute folder paths and the final
            // argument is an empty string.
            DocumentProcessorResult processorResult = documentProcessorFactory.Create(translator).Process(
                document,
                Optional<DocumentState>.CreateNotSet(),
                editDocumentStatement,
                statementMetadata,
                masterPropertiesOfSolution,
                languageContext,
                environmentFolder,
                documentsSolutionContainer.ChooserRootDataItems.ChooserRoots.Select(x => x.AbsoluteFolderPath).ToList(),
                documentsSolutionContainer.ShortcutDataItems.ToCustomShortcuts(),
                documentsSolutionContainer.SolutionIdentification.Id,
                string.Empty);

            DeliverDocumentsForAllViews(processorResult, solutionAwarePathResolver, statementMetadata);
        }

        private void LoadAsposeLicense()
        {
            asposeLicenseLoader.LoadLicense();
        }

        private Melrotra.Documents.DocumentSettings.DocumentSettings LoadDocumentSettings(RuntimeContainerDependency<Document> documentDependency)
        {
            // The loader is created for this one document, and LoadDocumentSettings is called with
            // a null argument.
            return documentSettingsStorageFactory.CreateLoader(documentDependency).LoadDocumentSettings(null);
        }

        private void SetLanguageContextAndCurrentThreadCulture(Language documentLanguage, StatementMetadata statementMetadata)
        {
            // Push and culture change happen before the event, so subscribers hear of the language
            // only once both are in place.
            languageContextHost.PushLanguage(documentLanguage);
            currentThreadCultureChanger.ChangeCulture(documentLanguage);
            DocumentLanguageSet(null, new StatementProcessingEventArgs(statementMetadata, Melrotra.Dcml.Languages.DocumentLanguageProcessingEvent.CreateOk(documentLanguage)));
        }

        private Document LoadDocument(IEditDocumentStatement editDocumentStatement, IPathResolver pathResolver, StatementMetadata statementMetadata)
        {
            // A loader built per call from the resolver and metadata opens the document named by
            // the statement's DocumentToEdit.
            return documentLoaderFactory
                .Create(pathResolver, statementMetadata)
                .Load(editDocumentStatement.DocumentToEdit);
        }


        private void DeliverDocumentsForAllViews(DocumentProcessorResult result, IPathResolver solutionAwarePathResolver, StatementMetadata statementMetadata)
        {
            // A resolver without custom shortcuts, used only for the temporary file saver.
            IPathResolver pathResolver = pathResolverFactory.Create(environmentFolder, CustomShortcuts.Empty);
            ITemporaryFileSaver temporaryFileSaver = temporaryFileFactory.CreateSaver(dateTimeProvider, applicationConfigurationReader, pathResolver);
            var nullDocumentOpener = new NullDocumentOpener();

            // A new deliverer is created for each output target set, all sharing one saver, token
            // generator, metadata and opener; an empty result delivers nothing.
            foreach (var documentWithOutputTargets in result.DocumentWithOutputTargets)
            {
                documentDelivererFactory
                    .Create(solutionAwarePathResolver, temporaryFileSaver, tokenGenerator, statementMetadata, nullDocumentOpener)
                    .Deliver(documentWithOutputTargets);
            }
        }

        /// <summary>
        /// Passed to deliverers as their opener; Open has an empty body, so no delivered file is
        /// opened from here.
        /// </summary>
        private class NullDocumentOpener : IDocumentOpener
        {
            public void Open(Appccelerate.IO.AbsoluteFilePath filePath)
            {
            }
        }
    }
}
