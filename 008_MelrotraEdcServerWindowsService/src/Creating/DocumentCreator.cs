/*
 * Builds a new document from a template for a create statement and hands each resulting output to
 * a deliverer. CreateDocument runs a fixed sequence: validate, load the Aspose license, choose the
 * language and publish it, build a resolver that knows the solution's shortcuts, load the
 * template, stamp the creation time, run the document processor, record the template id, then
 * deliver. The language has to be chosen before loading because the template loader receives it.
 * The solution container supplies the default language, chooser roots, shortcuts and solution id
 * that feed the loader, the processor and delivery.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Appccelerate.EventBroker;
using Melrotra.Configuration;
using Melrotra.Dcml;
using Melrotra.Dcml.Creating;
using Melrotra.Dcml.Delivering;
using Melrotra.Dcml.Delivering.Download;
using Melrotra.Dcml.Instruction.CreateDocuments;
using Melrotra.Dcml.TemporaryFile;
using Melrotra.Dcml.TemporaryFile.Saving;
using Melrotra.Dcml.Validation;
using Melrotra.EdcServer.WindowsService.Delivering;
using Melrotra.IO.PathResolving;
using Melrotra.IO.PathResolving.Resolving;
using Melrotra.Documents;
using Melrotra.Documents.AsposeLicense;
using Melrotra.Documents.DataEndpoints.Mappings;
using Melrotra.Documents.DocumentProcessing;
using Melrotra.Documents.Instruction;
using Melrotra.Documents.Languages;
using Melrotra.Documents.Reporting;
using Melrotra.Documents.Templates.Loading;
using Melrotra.Languages;
using Melrotra.Translations;
using Aspose.Words;
using Melrotra.Dcml.Languages;
using Melrotra.Documents.MasterProperties;
using Melrotra.Solutions.SolutionParts.DataItems.ChooserRoots;
using Melrotra.Solutions.SolutionParts.DataItems.Shortcuts;

namespace Melrotra.EdcServer.WindowsService.Creating
{
    public class DocumentCreator : IDocumentCreator
    {
        /// <summary>
        /// Name of the document variable that holds the template id; PostProcess writes it only
        /// when the loaded template left it empty.
        /// </summary>
        private const string OawAttachedTemplateVariable = "OawAttachedTemplate";
        private readonly DcmlStatementValidator statementValidator;
        private readonly IDocumentProcessorFactory documentProcessorFactory;
        private readonly DocumentsSolutionContainer documentsSolutionContainer;
        private readonly AsposeLicenseLoader licenseLoader;
        private readonly LanguageDecider languageDecider;
        private readonly IDocumentDelivererFactory documentDelivererFactory;
        private readonly ILanguageContextHost languageContextHost;
        private readonly ILanguageContext languageContext;
        private readonly CurrentThreadCultureChanger currentThreadCultureChanger;
        private readonly IPathResolverFactory pathResolverFactory;
        private readonly IEnvironmentFolder environmentFolder;
        private readonly ITokenGenerator tokenGenerator;
        private readonly IDateTimeProvider dateTimeProvider;
        private readonly ITemporaryFileFactory temporaryFileFactory;
        private readonly ITranslator translator;
        private readonly ITemplateLoaderFactory templateLoaderFactory;
        private readonly IApplicationConfigurationReader applicationConfigurationReader;

        public DocumentCreator(
            DcmlStatementValidator statementValidator,
            IDocumentProcessorFactory documentProcessorFactory,
            DocumentsSolutionContainer documentsSolutionContainer,
            AsposeLicenseLoader licenseLoader,
            LanguageDecider languageDecider,
            IDocumentDelivererFactory documentDelivererFactory,
            ILanguageContextHost languageContextHost,
            ILanguageContext languageContext,
            CurrentThreadCultureChanger currentThreadCultureChanger,
            IPathResolverFactory pathResolverFactory,
            IEnvironmentFolder environmentFolder,
            IApplicationConfigurationReader applicationConfigurationReader,
            ITokenGenerator tokenGenerator,
            IDateTimeProvider dateTimeProvider,
            ITemporaryFileFactory temporaryFileFactory,
            ITranslator translator,
            ITemplateLoaderFactory templateLoaderFactory)
        {
            this.statementValidator = statementValidator;
            this.documentProcessorFactory = documentProcessorFactory;
            this.documentsSolutionContainer = documentsSolutionContainer;
            this.licenseLoader = licenseLoader;
            this.languageDecider = languageDecider;
            this.documentDelivererFactory = documentDelivererFactory;
            this.languageContextHost = languageContextHost;
            this.languageContext = languageContext;
            this.currentThreadCultureChanger = currentThreadCultureChanger;
            this.pathResolverFactory = pathResolverFactory;
            this.environmentFolder = environmentFolder;
            this.tokenGenerator = tokenGenerator;
            this.dateTimeProvider = dateTimeProvider;
            this.temporaryFileFactory = temporaryFileFactory;
            this.translator = translator;
            this.templateLoaderFactory = templateLoaderFactory;
            this.applicationConfigurationReader = applicationConfigurationReader;
        }

        /// <summary>
        /// Published on the event broker topic; the empty delegate initializer keeps the invocation
        /// in SetLanguageContextAndCurrentThreadCulture from ever hitting a null handler when
        /// nothing is subscribed.
        /// </summary>
        [EventPublication("topic://StatementProcessingEventOccurred")]
        public event EventHandler<StatementProcessingEventArgs> DocumentLanguageSet = delegate { };

        /// <summary>
        /// Entry point for one create statement; returns nothing, so callers learn about the
        /// outcome only through the published event and what the deliverers produce.
        /// </summary>
        public void CreateDocument(
            StatementMetadata statementMetadata,
            ICreateDocumentStatement createDocumentStatement,
            IEnumerable<IMasterPropertySourceData> masterPropertiesOfSolution)
        {
            // An invalid statement ends the call silently: no license is loaded, no language event
            // is raised and nothing is delivered.
            if (!statementValidator.IsValid(createDocumentStatement))
            {
                return;
            }

            // Loaded before any Aspose.Words document is opened or processed.
            LoadAsposeLicense();
            // Chosen before loading, because the template loader takes the language as an
            // argument.
            Language documentLanguage = DecideLanguage(createDocumentStatement);
            SetLanguageContextAndCurrentThreadCulture(documentLanguage, statementMetadata);
            // This resolver carries the solution's custom shortcuts and is used for loading the
            // template and by every deliverer; the temporary file saver gets a separate resolver
            // with no shortcuts.
            IPathResolver solutionAwarePathResolver = pathResolverFactory.Create(environmentFolder, documentsSolutionContainer.ShortcutDataItems.ToCustomShortcuts());
            Document document = LoadDocument(createDocumentStatement, documentLanguage, solutionAwarePathResolver, statementMetadata);
            // Overwrites whatever creation time the template carried with the current UTC time,
            // read from the system clock rather than from dateTimeProvider.
            document.BuiltInDocumentProperties.CreatedTime = DateTime.UtcNow;

            // DocumentState.New marks the document as freshly created, where DocumentEditor passes
            // an unset state; chooser roots are flattened to their absolute folder paths, and the
            // final argument is an empty string.
            DocumentProcessorResult processorResult = documentProcessorFactory.Create(translator).Process(
                document,
                DocumentState.New,
                createDocumentStatement,
                statementMetadata,
                masterPropertiesOfSolution,
                languageContext,
                environmentFolder,
                documentsSolutionContainer.ChooserRootDataItems.ChooserRoots.Select(x => x.AbsoluteFolderPath).ToList(),
                documentsSolutionContainer.ShortcutDataItems.ToCustomShortcuts(),
                documentsSolutionContainer.SolutionIdentification.Id,
                string.Empty);

            // Runs after processing, so a template variable set by the template or by processing
            // is kept and only an empty one is filled.
            PostProcess(document, createDocumentStatement.Template);
            DeliverDocumentsForAllViews(processorResult, solutionAwarePathResolver, statementMetadata);
        }

        private void LoadAsposeLicense()
        {
            licenseLoader.LoadLicense();
        }

        private Language DecideLanguage(ICreateDocumentStatement createDocumentStatement)
        {
            // Candidates are passed in order: the statement's language first, then the solution
            // default; the editor adds the document settings language between them.
            return languageDecider.DecideLanguageByPriorityOrDefault(createDocumentStatement.Language, documentsSolutionContainer.DefaultLanguage);
        }

        private Document LoadDocument(ICreateDocumentStatement createDocumentStatement, Language documentLanguage, IPathResolver pathResolver, StatementMetadata statementMetadata)
        {
            // A loader is built per call from the shortcut-aware resolver and the statement
            // metadata, then given the template id, the language and the chooser root folders.
            return templateLoaderFactory
                .Create(pathResolver, statementMetadata)
                .Load(createDocumentStatement.Template, documentLanguage, documentsSolutionContainer.ChooserRootDataItems.ChooserRoots.Select(x => x.AbsoluteFolderPath).ToList());
        }

        private void PostProcess(Document document, string templateId)
        {
            // Example: if the variable already reads "T0" it stays "T0"; if it is empty and
            // templateId is "T1" it becomes "T1"; a null or empty templateId leaves the document
            // untouched.
            if (string.IsNullOrEmpty(document.Variables[OawAttachedTemplateVariable]) && !string.IsNullOrEmpty(templateId))
            {
                document.Variables[OawAttachedTemplateVariable] = templateId;
            }
        }

        private void DeliverDocumentsForAllViews(DocumentProcessorResult result, IPathResolver solutionAwarePathResolver, StatementMetadata statementMetadata)
        {
            // A resolver without custom shortcuts, used only by the temporary file saver built on
            // the next line.
            IPathResolver pathResolver = pathResolverFactory.Create(environmentFolder, CustomShortcuts.Empty);
            ITemporaryFileSaver temporaryFileSaver = temporaryFileFactory.CreateSaver(dateTimeProvider, applicationConfigurationReader, pathResolver);
            // One opener instance is shared by all deliverers of this call.
            var nullDocumentOpener = new NullDocumentOpener();

            // Each output target set gets its own deliverer from the factory, all sharing the same
            // saver, token generator and metadata; an empty result delivers nothing.
            foreach (var documentWithOutputTargets in result.DocumentWithOutputTargets)
            {
                documentDelivererFactory.Create(solutionAwarePathResolver, temporaryFileSaver, tokenGenerator, statementMetadata, nullDocumentOpener)
                    .Deliver(documentWithOutputTargets);
            }
        }

        private void SetLanguageContextAndCurrentThreadCulture(Language documentLanguage, StatementMetadata statementMetadata)
        {
            // The language is pushed onto the host and applied to the thread culture before the
            // event is raised, so subscribers are notified only after both are set.
            languageContextHost.PushLanguage(documentLanguage);
            currentThreadCultureChanger.ChangeCulture(documentLanguage);
            DocumentLanguageSet(null, new StatementProcessingEventArgs(statementMetadata, DocumentLanguageProcessingEvent.CreateOk(documentLanguage)));
        }

        /// <summary>
        /// Handed to deliverers as their opener; Open does nothing, so no delivered file is opened
        /// from here.
        /// </summary>
        private class NullDocumentOpener : IDocumentOpener
        {
            public void Open(Appccelerate.IO.AbsoluteFilePath filePath)
            {
            }
        }
    }
}
