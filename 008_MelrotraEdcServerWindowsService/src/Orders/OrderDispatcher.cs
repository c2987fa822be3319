/*
 * Turns one instruction of an order into built or edited documents. Dispatch hands the tokens, the
 * format and the XML to ProcessInstruction. That method loads the order's solution into the
 * injected container and the translations, preprocesses the XML and posts each statement element
 * to an ActionBlock. Each element is parsed as a create or edit statement and passed to a newly
 * made creator or editor, with metadata carrying both tokens. A continuation on the block's
 * completion writes the optional report, cleans it up and marks the instruction finished in the
 * order state depot. Broker topics announce each statement, each error and the end of the
 * instruction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Threading.Tasks.Dataflow;
using System.Xml.Linq;
using Appccelerate.EventBroker;
using Melrotra.Dcml;
using Melrotra.Dcml.Creating;
using Melrotra.Dcml.Editing;
using Melrotra.Dcml.Instruction.CreateDocuments;
using Melrotra.Dcml.Instruction.EditDocuments;
using Melrotra.Dcml.InstructionFileLoading;
using Melrotra.Dcml.InstructionPreprocessing;
using Melrotra.Dcml.MasterProperties.Loading;
using Melrotra.Dcml.Parsing.CreateDocuments;
using Melrotra.Dcml.Parsing.EditDocuments;
using Melrotra.EdcServer.WindowsService.InstructionPreprocessing;
using Melrotra.EdcServer.WindowsService.Orders.Reporting;
using Melrotra.EdcServer.WindowsService.Solutions.Loading;
using Melrotra.IO.PathResolving;
using Melrotra.Logging;
using Melrotra.Solutions.SolutionParts.DataItems.Shortcuts;
using Melrotra.Translations;
using Melrotra.Documents;
using Melrotra.Documents.Instruction;
using Melrotra.Documents.MasterProperties;
using Appccelerate.Events;

namespace Melrotra.EdcServer.WindowsService.Orders
{
    /// <summary>
    /// Runs one instruction under a process-wide lock: loads the solution, preprocesses the
    /// instruction, then feeds each statement to a parallel ActionBlock and waits until they are
    /// handled. The instruction is marked finished only from the block's completion continuation,
    /// or marked as errored if setup throws.
    /// </summary>
    public class OrderDispatcher : IOrderDispatcher
    {
        /// <summary>
        /// Static, so it is shared by every dispatcher instance. Loading fills the injected
        /// solution container and the translations, which the documents read while they are
        /// built, and two instructions running at the same time would mix their data.
        /// </summary>
        private static readonly object SolutionLoaderLock = new object();

        private readonly XmlPrologueFunctionResolver xmlPrologueFunctionResolver;
        private readonly IOrderStateDepot orderStateDepot;
        private readonly IEditDocumentStatementParserFactory editDocumentStatementParserFactory;
        private readonly IDocumentEditorFactory documentEditorFactory;
        /// <summary>
        /// The instance whose properties CopySolutionDataToContainer overwrites for each
        /// instruction. Its ShortcutDataItems also feed the preprocessor selection.
        /// </summary>
        private readonly DocumentsSolutionContainer documentsSolutionContainer;
        private readonly TranslationLoader translationLoader;
        private readonly SolutionMasterPropertiesLoader solutionMasterPropertiesLoader;
        private readonly ILogger logger;
        private readonly InstalledTranslationSourcePathProvider installedTranslationSourcePathProvider;
        private readonly InstructionPreprocessorSelector instructionPreprocessorSelector;
        private readonly ICreateDocumentStatementParserFactory createDocumentStatementParserFactory;
        private readonly IDocumentCreatorFactory documentCreatorFactory;
        private readonly ServiceSolutionLoader serviceSolutionLoader;
        private readonly EdcServerProcessingReportGenerator edcServerProcessingReportGenerator;
        private readonly IEnvironmentFolder environmentFolder;
        
        /// <summary>
        /// Raised once the instruction state has been set, either from the completion continuation
        /// or from Dispatch's catch. The empty default handler lets it be invoked without a null
        /// check.
        /// </summary>
        [EventPublication("topic://Instruction.Finished")]
        public event EventHandler InstructionFinished = (b, t) => { };

        /// <summary>
        /// Raised on the block's worker tasks, so handlers may be called from several threads at
        /// once, just before a parsed statement is handed to its creator or editor.
        /// </summary>
        [EventPublication("topic://Document/ProcessingStatement")]
        public event EventHandler<EventArgs<IStatement>> ProcessingStatement = (b, t) => { };

        /// <summary>
        /// Raised for setup failures, for failures of single statements, for a faulted block and
        /// for report failures.
        /// </summary>
        [EventPublication("topic://ProcessingErrorOccurred")]
        public event EventHandler<EventArgs<Exception>> ProcessingErrorOccurred = (b, t) => { };

        /// <summary>
        /// Only stores the dependencies; nothing is loaded until Dispatch is called.
        /// </summary>
        public OrderDispatcher(XmlPrologueFunctionResolver xmlPrologueFunctionResolver,
            IOrderStateDepot orderStateDepot,
            InstructionPreprocessorSelector instructionPreprocessorSelector,
            ICreateDocumentStatementParserFactory createDocumentStatementParserFactory,
            IDocumentCreatorFactory documentCreatorFactory,
            IEditDocumentStatementParserFactory editDocumentStatementParserFactory,
            IDocumentEditorFactory documentEditorFactory,
            ServiceSolutionLoader serviceSolutionLoader,
            DocumentsSolutionContainer documentsSolutionContainer,
            TranslationLoader translationLoader,
            SolutionMasterPropertiesLoader solutionMasterPropertiesLoader,
            ILogger logger,
            InstalledTranslationSourcePathProvider installedTranslationSourcePathProvider,
            EdcServerProcessingReportGenerator edcServerProcessingReportGenerator,
            IEnvironmentFolder environmentFolder)
        {
            this.xmlPrologueFunctionResolver = xmlPrologueFunctionResolver;
            this.orderStateDepot = orderStateDepot;
            this.editDocumentStatementParserFactory = editDocumentStatementParserFactory;
            this.documentEditorFactory = documentEditorFactory;
            this.serviceSolutionLoader = serviceSolutionLoader;
            this.documentsSolutionContainer = documentsSolutionContainer;
            this.translationLoader = translationLoader;
            this.solutionMasterPropertiesLoader = solutionMasterPropertiesLoader;
            this.logger = logger;
            this.installedTranslationSourcePathProvider = installedTranslationSourcePathProvider;
            this.edcServerProcessingReportGenerator = edcServerProcessingReportGenerator;
            this.environmentFolder = environmentFolder;
            this.instructionPreprocessorSelector = instructionPreprocessorSelector;
            this.createDocumentStatementParserFactory = createDocumentStatementParserFactory;
            this.documentCreatorFactory = documentCreatorFactory;
        }

        /// <summary>
        /// Blocks the calling thread until the block has handled every statement, because
        /// ProcessInstruction waits on it while holding the lock.
        /// </summary>
        public void Dispatch(string orderToken, string instructionToken, string format, string instructionXml)
        {
            try
            {
                ProcessInstruction(orderToken, instructionToken, format, instructionXml);
            }
            catch (Exception e)
            {
                // Only failures outside the block's workers land here, such as loading,
                // preprocessing or posting. The state is set to error before the events fire, so
                // listeners see the final state.
                logger.LogProcessingException(e);
                orderStateDepot.SetInstructionStateToError(orderToken, instructionToken);
                ProcessingErrorOccurred(null, new EventArgs<Exception>(e));
                // Raised here too, since a failure before the block is built leaves no
                // continuation to raise it.
                OnInstructionFinished();
            }
        }

        /// <summary>
        /// Returns once every posted statement has been handled. The documents are processed on
        /// the block's worker tasks, whose failures are caught there, so a failure during document
        /// processing never reaches the catch in Dispatch.
        /// </summary>
        private void ProcessInstruction(string orderToken, string instructionToken, string format, string instructionXml)
        {
            // Wraps both tokens. It is passed to the solution loader and the master properties
            // loader.
            var instructionMetadata = CreateMetadataForInstruction(orderToken, instructionToken);
            // The depot maps the order token to the solution and project recorded for that order.
            var solutionAndProject = orderStateDepot.GetSolutionAndProjectForOrder(orderToken);
            IEnumerable<IMasterPropertySourceData> solutionMasterProperties;
            PreprocessedInstruction preprocessedInstruction;
            ActionBlock<XElement> documentProcessingChain;
            // The loader, the container copy, the master properties and the translations are all
            // filled as one unit, and the lock is held until every statement has been handled, as
            // the documents read the shared translations while they are built.
            lock (SolutionLoaderLock)
            {
                // Loads into a separate container whose parts are then copied onto the injected
                // one, because that field is readonly and cannot be replaced.
                var solutionContainer = serviceSolutionLoader.Load(solutionAndProject, instructionMetadata, out _);
                CopySolutionDataToContainer(solutionContainer);
                solutionMasterProperties = solutionMasterPropertiesLoader.Load(instructionMetadata);
                // Translations combine the solution's language database path with the installed
                // translation source file.
                translationLoader.Load(solutionContainer.LanguageDatabase.Path,
                    installedTranslationSourcePathProvider.GetAbsoluteFilePath());

                // Reads the shortcuts from the container filled just above, so the copy must come
                // first.
                preprocessedInstruction = PreprocessInstruction(instructionXml, format, documentsSolutionContainer.ShortcutDataItems.ToCustomShortcuts());
                // Every statement of this instruction shares the report settings and master
                // properties captured by the block's delegate and its continuation.
                documentProcessingChain = SetupDocumentProcessingChain(orderToken, instructionToken, preprocessedInstruction.Report, solutionMasterProperties);
                foreach (var statementElement in preprocessedInstruction.Statements)
                {
                    // Statements are posted in document order. With parallelism above one, they
                    // may still be handled in any order.
                    documentProcessingChain.Post(statementElement);
                }

                // Marks the end of input. Completion, which fires the finishing continuation, only
                // runs after every posted statement has been handled. WaitAny does not throw for a
                // faulted block, whose fault the continuation reports.
                documentProcessingChain.Complete();
                Task.WaitAny(documentProcessingChain.Completion);
            }
        }

        /// <summary>
        /// Both CreateDocument and EditDocument attach this metadata, the two tokens plus the
        /// statement's optional custom id, to their statement.
        /// </summary>
        private static StatementMetadata CreateStatementMetadata(string orderToken, string instructionToken, Optional<string> customId)
        {
            return new StatementMetadata(new EdcServerStatementMetadata
            {
                OrderToken = orderToken,
                InstructionToken = instructionToken
            }, customId);
        }

        private InstructionMetadata CreateMetadataForInstruction(string orderToken, string instructionToken)
        {
            return new InstructionMetadata(new EdcServerInstructionMetadata(orderToken, instructionToken));
        }

        private ActionBlock<XElement> SetupDocumentProcessingChain(string orderToken, string instructionToken,
            ReportCreationParameter report,
            IEnumerable<IMasterPropertySourceData> solutionMasterProperties)
        {
            // Each worker task handles at most 100 messages before giving up its thread, and up to
            // one statement per processor runs at a time. For example, on 8 processors, 8
            // documents can be built concurrently.
            var options = new ExecutionDataflowBlockOptions
            {
                MaxMessagesPerTask = 100,
                MaxDegreeOfParallelism = Environment.ProcessorCount
            };

            // The delegate closes over this instruction's tokens and master properties, so one
            // block serves exactly one instruction.
            var documentProcessingBlock = new ActionBlock<XElement>(statementElement => { ProcessDocument(orderToken, instructionToken, solutionMasterProperties, statementElement); }, options);

            // Runs once the block has completed, whether it ran to completion or faulted.
            documentProcessingBlock.Completion.ContinueWith(t =>
            {
                // ProcessDocument catches its own failures, so a fault needs an exception that
                // escapes that catch.
                if (t.IsFaulted)
                {
                    logger.LogProcessingException(t.Exception!);
                    ProcessingErrorOccurred(null, new EventArgs<Exception>(t.Exception!));
                }

                try
                {
                    // A report file is written only when the preprocessed instruction asked for
                    // one. Its file name comes from the same parameter.
                    if (report.CreateReport)
                    {
                        edcServerProcessingReportGenerator.GenerateReport(orderToken, instructionToken, report.Filename);
                    }

                    // Cleanup is keyed by the instruction token alone and runs whether or not a
                    // report was generated.
                    edcServerProcessingReportGenerator.CleanupReport(instructionToken);
                }
                catch (Exception e)
                {
                    logger.LogProcessingException(e);
                    ProcessingErrorOccurred(null, new EventArgs<Exception>(e));
                }
                finally
                {
                    // Placed in finally so that a report failure still marks the instruction
                    // finished and raises the end event. A faulted block is likewise marked
                    // finished, not errored.
                    orderStateDepot.SetInstructionStateToFinished(orderToken, instructionToken);
                    OnInstructionFinished();
                }
            });
            return documentProcessingBlock;
        }

        private void ProcessDocument(string orderToken, string instructionToken,
            IEnumerable<IMasterPropertySourceData> solutionMasterProperties,
            XElement statementElement)
        {
            try
            {
                // Dispatches on the local name, so any namespace on the element is ignored. An
                // element with any other name is skipped silently and produces no document.
                switch (statementElement.Name.LocalName)
                {
                    case "CreateDocument":
                        var createDocumentStatement = ParseCreateDocument(statementElement);
                        CreateDocument(orderToken, instructionToken, createDocumentStatement, solutionMasterProperties);
                        break;
                    case "EditDocument":
                        var editDocumentStatement = ParseEditDocument(statementElement);
                        EditDocument(orderToken, instructionToken, editDocumentStatement, solutionMasterProperties);
                        break;
                }
            }
            catch (Exception e)
            {
                // Catching here keeps one bad statement from faulting the block. The remaining
                // statements still run, and the instruction still ends as finished.
                logger.LogProcessingException(e);
                OnProcessingErrorOccurred(e);
            }
        }

        private void CreateDocument(string orderToken, string instructionToken,
            ICreateDocumentStatement createDocumentStatement, IEnumerable<IMasterPropertySourceData> solutionMasterProperties)
        {
            var statementMetadata = CreateStatementMetadata(orderToken, instructionToken, createDocumentStatement.CustomId);
            // Announced only after parsing succeeded, so a statement that fails to parse is
            // reported solely through the error event.
            OnProcessingStatement(createDocumentStatement);
            documentCreatorFactory.Create().CreateDocument(statementMetadata, createDocumentStatement, solutionMasterProperties);
        }

        private void EditDocument(string orderToken, string instructionToken,
            IModifiableEditDocumentStatement editDocumentStatement,
            IEnumerable<IMasterPropertySourceData> solutionMasterProperties)
        {
            // Must run before AsReadOnly, because it may replace DocumentToEdit on the modifiable
            // statement.
            UpdateDocumentToEditIfFileWasUploaded(orderToken, editDocumentStatement);
            var readOnlyEditDocumentStatement = editDocumentStatement.AsReadOnly();
            var statementMetadata = CreateStatementMetadata(orderToken, instructionToken, readOnlyEditDocumentStatement.CustomId);

            // The read-only view, carrying any replaced path, is what listeners and the editor
            // receive.
            OnProcessingStatement(readOnlyEditDocumentStatement);
            documentEditorFactory.Create().EditDocument(statementMetadata, readOnlyEditDocumentStatement, solutionMasterProperties);
        }

        private ICreateDocumentStatement ParseCreateDocument(XElement statementElement)
        {
            return createDocumentStatementParserFactory.Create().Parse(statementElement, true);
        }

        private IModifiableEditDocumentStatement ParseEditDocument(XElement element)
        {
            return editDocumentStatementParserFactory.Create().Parse(element);
        }

        private void UpdateDocumentToEditIfFileWasUploaded(string orderToken, IModifiableEditDocumentStatement statement)
        {
            // If the order has an uploaded file matching DocumentToEdit, the statement is pointed
            // at that file's absolute path. Otherwise it keeps the path as written.
            var fileFindingResult = orderStateDepot.GetUploadedFileOfOrder(orderToken, statement.DocumentToEdit);
            if (fileFindingResult.Found)
            {
                statement.DocumentToEdit = fileFindingResult.AbsoluteFilePath!.Value;
            }
        }

        private PreprocessedInstruction PreprocessInstruction(string instructionXml, string format, CustomShortcuts customShortcuts)
        {
            // The prologue is resolved first, and this normalized text, not the raw XML, is what
            // the selected preprocessor receives.
            var xmlNormalizedInstructionXml = xmlPrologueFunctionResolver.ResolveXmlPrologue(instructionXml);
            var preprocessorSelectionResult = instructionPreprocessorSelector.Select(format, environmentFolder, customShortcuts);
            if (!preprocessorSelectionResult.Selected)
            {
                // For a format with no preprocessor, the instruction ends up with no statements to
                // post. The block then completes at once, and the continuation still marks the
                // instruction finished.
                return PreprocessedInstruction.Empty;
            }
            return preprocessorSelectionResult.InstructionPreprocessor.Preprocess(xmlNormalizedInstructionXml);
        }

        private void OnInstructionFinished()
        {
            InstructionFinished(null, EventArgs.Empty);
        }

        private void OnProcessingStatement(IStatement element)
        {
            // These two helpers pass this as sender, while the events raised from Dispatch and
            // from the continuation pass null.
            ProcessingStatement(this, new EventArgs<IStatement>(element));
        }

        private void OnProcessingErrorOccurred(Exception exception)
        {
            ProcessingErrorOccurred(this, new EventArgs<Exception>(exception));
        }

        private void CopySolutionDataToContainer(DocumentsSolutionContainer solutionContainer)
        {
            // Each property is assigned from the loaded container. Any container property not
            // listed here keeps the value it held before.
            documentsSolutionContainer.ChooserRootDataItems = solutionContainer.ChooserRootDataItems;
            documentsSolutionContainer.DatabaseDataItems = solutionContainer.DatabaseDataItems;
            documentsSolutionContainer.MasterPropertyDatabaseDataItems = solutionContainer.MasterPropertyDatabaseDataItems;
            documentsSolutionContainer.ShortcutDataItems = solutionContainer.ShortcutDataItems;
            documentsSolutionContainer.SolutionIdentification = solutionContainer.SolutionIdentification;
            documentsSolutionContainer.DefaultLanguage = solutionContainer.DefaultLanguage;
            documentsSolutionContainer.LanguageDatabase = solutionContainer.LanguageDatabase;
            documentsSolutionContainer.QuickAccess = solutionContainer.QuickAccess;
        }
    }

    /// <summary>
    /// Gives every logged processing failure the same fixed message, with the exception attached.
    /// </summary>
    public static class OrdersLoggingExtensionMethods
    {
        public const string ProcessingException = "Execution of instruction failed.";

        public static void LogProcessingException(this ILogger logger, Exception exception)
        {
            logger.Error(exception, ProcessingException);
        }
    }
}
