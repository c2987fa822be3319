/*
 * Exposes the EDC server operations as a WCF service: each call logs its receipt, delegates to an
 * injected collaborator and turns known domain exceptions into typed SOAP faults. A client creates
 * an order, uploads files and creates instructions against the order token, polls instruction
 * state, downloads result files by file token and finally cleans the order up. Those calls go
 * through the order state depot, whose contents are traced after most of them. Template and
 * master-property calls go to the wizard loader, and template lists are cached per language code
 * in a static dictionary guarded by a static lock.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.ServiceModel;
using Appccelerate.IO;
using Melrotra.Configuration;
using Melrotra.Dcml.Delivering.Download;
using Melrotra.Dcml.TemporaryFile;
using Melrotra.EdcServer.WindowsService.Cleaners;
using Melrotra.EdcServer.WindowsService.Contract;
using Melrotra.EdcServer.WindowsService.Downloads;
using Melrotra.EdcServer.WindowsService.Orders;
using Melrotra.EdcServer.WindowsService.Orders.Reporting;
using Melrotra.EdcServer.WindowsService.Wizard;
using Melrotra.IO.PathResolving;
using Melrotra.IO.PathResolving.Resolving;
using Melrotra.Logging;

namespace Melrotra.EdcServer.WindowsService
{
    /// <summary>
    /// PerCall gives every request a fresh instance, so these instance fields hold nothing between
    /// calls; anything that must outlive a request, such as the template list cache, lives in
    /// static members.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    public class EdcServerWindowsService : IEdcServerWindowsService
    {
        private readonly ITokenGenerator tokenGenerator;
        private readonly IStrictOrderStateDepot orderStateDepot;
        private readonly IFileDownloader fileDownloader;
        private readonly IOrderCleaner orderCleaner;
        private readonly ITemporaryFileFactory temporaryFileFactory;
        private readonly IDateTimeProvider dateTimeProvider;
        private readonly IApplicationConfigurationReader applicationConfigurationReader;
        private readonly IPathResolverFactory pathResolverFactory;
        private readonly IEnvironmentFolder environmentFolder;
        private readonly InstructionDispatcher instructionDispatcher;
        private readonly ILogger logger;
        private readonly ProcessingReportDownloader processingReportDownloader;
        private readonly IWizardLoader wizardLoader;

        /// <summary>
        /// Static so that all per-call instances serialize on the same object when reading or
        /// filling the shared template list cache.
        /// </summary>
        private static readonly object TemplateListCacheLock = new object();

        /// <summary>
        /// All collaborators arrive through the constructor and are stored as they are; the
        /// instance keeps no other state.
        /// </summary>
        public EdcServerWindowsService(
            ITokenGenerator tokenGenerator,
            IStrictOrderStateDepot orderStateDepot,
            IFileDownloader fileDownloader,
            IOrderCleaner orderCleaner,
            ITemporaryFileFactory temporaryFileFactory,
            IDateTimeProvider dateTimeProvider,
            IApplicationConfigurationReader applicationConfigurationReader,
            IPathResolverFactory pathResolverFactory,
            IEnvironmentFolder environmentFolder,
            InstructionDispatcher instructionDispatcher,
            ILogger logger,
            ProcessingReportDownloader processingReportDownloader,
            IWizardLoader wizardLoader)
        {
            this.tokenGenerator = tokenGenerator;
            this.orderStateDepot = orderStateDepot;
            this.fileDownloader = fileDownloader;
            this.orderCleaner = orderCleaner;
            this.temporaryFileFactory = temporaryFileFactory;
            this.dateTimeProvider = dateTimeProvider;
            this.applicationConfigurationReader = applicationConfigurationReader;
            this.pathResolverFactory = pathResolverFactory;
            this.environmentFolder = environmentFolder;
            this.instructionDispatcher = instructionDispatcher;
            this.logger = logger;
            this.processingReportDownloader = processingReportDownloader;
            this.wizardLoader = wizardLoader;
        }

        public string CreateOrder(CreateOrderRequest createOrderRequest)
        {
            try
            {
                // The token is created before the format check so that the receipt log line
                // carries it even when the order is then rejected.
                var orderToken = this.tokenGenerator.New();
                this.logger.LogReceivingCreateOrderRequest(orderToken, createOrderRequest.Format);
                // Throws InvalidOrderFormatException for anything other than osc or dcml, so
                // nothing is added to the depot for a rejected format.
                CheckOrderFormat(createOrderRequest.Format);

                // The new token is the key every later call uses to reach this order; the solution
                // and project ids are stored alongside it.
                this.orderStateDepot.AddOrder(orderToken, createOrderRequest.Format, createOrderRequest.SolutionId, createOrderRequest.ProjectId);
                this.DumpOrderState();

                return orderToken;
            }
            catch (InvalidOrderFormatException exception)
            {
                // Only this catch handles the format error, so it reaches the client as a typed
                // fault without the general exception log entry below.
                throw new FaultException<InvalidOrderFormatFault>(new InvalidOrderFormatFault { Message = exception.Message }, new FaultReason(exception.Message));
            }
            catch (Exception exception)
            {
                // Anything else is logged and rethrown with its original stack trace, since a bare
                // throw keeps it.
                this.logger.LogRequestExecutionCompletedWithException(exception);
                throw;
            }
        }

        public void UploadFile(string orderToken, UploadFileRequest uploadFileRequest)
        {
            try
            {
                // Content.Length is logged before any work, so the log shows the upload size even
                // when saving then fails.
                this.logger.LogReceivingUploadFileRequest(orderToken, uploadFileRequest.Id, uploadFileRequest.Content.Length);
                // A fresh token, separate from the order token, names the temporary file; it is
                // not returned to the caller.
                var fileToken = this.tokenGenerator.New();
                // The resolver is built from the environment folder with no custom shortcuts and
                // is handed to the saver that places the temporary file.
                var pathResolver = this.pathResolverFactory.Create(this.environmentFolder, CustomShortcuts.Empty);
                // A saver is created per upload from the clock, configuration and resolver; Save
                // writes the bytes and returns the path that is then stored.
                var filePath = this.temporaryFileFactory.CreateSaver(
                    this.dateTimeProvider,
                    this.applicationConfigurationReader,
                    pathResolver).Save(fileToken, uploadFileRequest.Content);

                // The stored path links the uploaded file to the order under the client's Id;
                // unlike most other calls, no order state is traced after an upload.
                this.orderStateDepot.AddFileForOrder(orderToken, uploadFileRequest.Id, filePath);
            }
            catch (ResourceNotFoundException exception)
            {
                this.logger.LogResourceNotFound(exception);
                throw new FaultException<ResourceNotFoundFault>(new ResourceNotFoundFault { Message = exception.Message }, new FaultReason(exception.Message));
            }
            catch (Exception exception)
            {
                this.logger.LogRequestExecutionCompletedWithException(exception);
                throw;
            }
        }

        public string CreateInstruction(string orderToken, string instruction)
        {
            try
            {
                // This token is returned to the client and is later paired with the order token in
                // GetInstructionState and DownloadProcessingReport.
                var instructionToken = this.tokenGenerator.New();
                this.logger.LogReceivingCreateInstructionRequest(orderToken, instructionToken, instruction);
                // The instruction is registered in the depot before it is dispatched, so the depot
                // already holds an entry for this token when the dispatcher runs.
                this.orderStateDepot.AddInstruction(orderToken, instructionToken);

                // The format stored by CreateOrder is looked up here and passed to the dispatcher
                // together with the raw instruction text.
                var format = this.orderStateDepot.GetFormatOfOrder(orderToken);

                this.instructionDispatcher.Dispatch(orderToken, instructionToken, format, instruction);
                this.DumpOrderState();

                return instructionToken;
            }
            catch (ResourceNotFoundException exception)
            {
                this.logger.LogResourceNotFound(exception);
                throw new FaultException<ResourceNotFoundFault>(new ResourceNotFoundFault { Message = exception.Message }, new FaultReason(exception.Message));
            }
            catch (Exception exception)
            {
                this.logger.LogRequestExecutionCompletedWithException(exception);
                throw;
            }
        }

        public InstructionStateResponse GetInstructionState(string orderToken, string instructionToken)
        {
            try
            {
                this.logger.LogReceivingGetInstructionStateRequest(orderToken, instructionToken);
                var progress = this.orderStateDepot.GetInstructionProgress(orderToken, instructionToken);

                // An unmapped state makes the conversion throw InvalidOperationException, which
                // falls through to the general catch and is logged and rethrown.
                var instructionState = ConvertToStateResponseState(progress.InstructionState);
                // Only the file tokens of the progress entry are returned; the client fetches each
                // one through DownloadFile.
                var fileTokenList = ExtractFileTokenList(progress);

                this.DumpOrderState();

                return ResponseFactory.CreateInstructionStateResponseWithFiles(instructionState, fileTokenList);
            }
            catch (ResourceNotFoundException exception)
            {
                this.logger.LogResourceNotFound(exception);
                throw new FaultException<ResourceNotFoundFault>(new ResourceNotFoundFault { Message = exception.Message }, new FaultReason(exception.Message));
            }
            catch (Exception exception)
            {
                this.logger.LogRequestExecutionCompletedWithException(exception);
                throw;
            }
        }

        public FileDownloadResponse DownloadFile(string fileToken)
        {
            try
            {
                this.logger.LogReceivingDownloadFileRequest(fileToken);
                // The file token is one reported by GetInstructionState; the downloader's response
                // is passed back unchanged.
                var result = this.fileDownloader.Get(fileToken);
                this.DumpOrderState();

                return result;
            }
            catch (ResourceNotFoundException exception)
            {
                this.logger.LogResourceNotFound(exception);
                throw new FaultException<ResourceNotFoundFault>(new ResourceNotFoundFault { Message = exception.Message }, new FaultReason(exception.Message));
            }
            catch (Exception exception)
            {
                this.logger.LogRequestExecutionCompletedWithException(exception);
                throw;
            }
        }

        public FileDownloadResponse DownloadProcessingReport(string orderToken, string instructionToken)
        {
            try
            {
                this.logger.LogReceivingDownloadProcessingReportRequest(orderToken, instructionToken);
                // Returned directly, so unlike the other order calls no order state is traced
                // here.
                return this.processingReportDownloader.Get(orderToken, instructionToken);
            }
            catch (ResourceNotFoundException exception)
            {
                this.logger.LogResourceNotFound(exception);
                throw new FaultException<ResourceNotFoundFault>(new ResourceNotFoundFault { Message = exception.Message }, new FaultReason(exception.Message));
            }
            catch (Exception exception)
            {
                this.logger.LogRequestExecutionCompletedWithException(exception);
                throw;
            }
        }

        public void CleanUpOrder(string orderToken)
        {
            try
            {
                this.logger.LogReceivingCleanUpRequest(orderToken);
                // No exception is mapped to a fault here; any failure from the cleaner is logged
                // and rethrown unchanged.
                this.orderCleaner.CleanUp(orderToken);
                this.DumpOrderState();
            }
            catch (Exception exception)
            {
                this.logger.LogRequestExecutionCompletedWithException(exception);
                throw;
            }
        }

        public TemplatesListReponse GetTemplatesList(GetTemplatesListRequest getTemplatesListRequest)
        {
            try
            {
                this.logger.LogReceivingGetTemplatesListRequest(getTemplatesListRequest.LanguageCode);
                // The first lock only reads: it lazily creates the shared dictionary and answers
                // from it when the language code is present.
                lock (TemplateListCacheLock)
                {
                    // The dictionary lives in a static holder shared by every request and is
                    // created on first use, so later requests reuse it.
                    TemporaryDataHolder.TemplateListGetResult = TemporaryDataHolder.TemplateListGetResult ?? new Dictionary<string, CachedItem>();

                    // The key is the raw language code with the default case-sensitive comparer,
                    // so en and EN are cached as separate entries.
                    if (TemporaryDataHolder.TemplateListGetResult.ContainsKey(getTemplatesListRequest.LanguageCode))
                    {
                        var cachedItem = TemporaryDataHolder.TemplateListGetResult[getTemplatesListRequest.LanguageCode];
                        return new TemplatesListReponse
                        {
                            Structure = cachedItem.Value
                        };
                    }
                }

                // The loader runs outside the lock so a slow load does not block cache hits for
                // other languages; two concurrent misses for the same code may both load, and the
                // later write wins.
                var resultantItem = this.wizardLoader.GetTemplatesList(getTemplatesListRequest);
                lock (TemplateListCacheLock)
                {
                    // The indexer overwrites rather than adds, so two concurrent loads for the
                    // same language cannot raise a duplicate key error.
                    TemporaryDataHolder.TemplateListGetResult[getTemplatesListRequest.LanguageCode] = new CachedItem(resultantItem.Structure);
                }

                return this.wizardLoader.GetTemplatesList(getTemplatesListRequest);
            }
            catch (ResourceNotFoundException exception)
            {
                this.logger.LogResourceNotFound(exception);
                throw new FaultException<ResourceNotFoundFault>(new ResourceNotFoundFault { Message = exception.Message }, new FaultReason(exception.Message));
            }
            catch (Exception exception)
            {
                this.logger.LogRequestExecutionCompletedWithException(exception);
                throw;
            }
        }

        public MasterPropertiesListResponse GetMasterPropertiesList(GetMasterPropertiesListRequest getMasterPropertiesListRequest)
        {
            try
            {
                // The request's id, language code and field values are logged; unlike the template
                // list, this result is not cached.
                this.logger.LogReceivingGetMasterPropertiesListRequest(
                    getMasterPropertiesListRequest.Id,
                    getMasterPropertiesListRequest.LanguageCode,
                    getMasterPropertiesListRequest.FieldValues);

                return this.wizardLoader.GetMasterPropertiesList(getMasterPropertiesListRequest);
            }
            catch (ResourceNotFoundException exception)
            {
                this.logger.LogResourceNotFound(exception);
                throw new FaultException<ResourceNotFoundFault>(new ResourceNotFoundFault { Message = exception.Message }, new FaultReason(exception.Message));
            }
            catch (Exception exception)
            {
                this.logger.LogRequestExecutionCompletedWithException(exception);
                throw;
            }
        }

        public FileDownloadResponse DownloadTemplate(DownloadTemplateRequest downloadTemplateRequest)
        {
            try
            {
                // No receipt is logged for this call; only failures reach the log.
                return this.wizardLoader.DownloadTemplate(downloadTemplateRequest);
            }
            catch (FileNotFoundException exception)
            {
                // A FileNotFoundException from the loader is wrapped in a
                // ResourceNotFoundException just for logging and then reported as the same fault
                // type the other calls use.
                this.logger.LogResourceNotFound(new ResourceNotFoundException(exception.Message));
                throw new FaultException<ResourceNotFoundFault>(new ResourceNotFoundFault { Message = exception.Message }, new FaultReason(exception.Message));
            }
            catch (Exception exception)
            {
                this.logger.LogRequestExecutionCompletedWithException(exception);
                throw;
            }
        }

        public void ClearTemplateListCache(ClearTemplateListCacheRequest clearTemplateListCacheRequest)
        {
            try
            {
                // Clearing is left entirely to the wizard loader, and nothing is logged on
                // success.
                this.wizardLoader.ClearTemplateListCache(clearTemplateListCacheRequest);
            }
            catch (ResourceNotFoundException exception)
            {
                this.logger.LogResourceNotFound(exception);
                throw new FaultException<ResourceNotFoundFault>(new ResourceNotFoundFault { Message = exception.Message }, new FaultReason(exception.Message));
            }
            catch (Exception exception)
            {
                this.logger.LogRequestExecutionCompletedWithException(exception);
                throw;
            }
        }

        private static void CheckOrderFormat(string format)
        {
            // Surrounding spaces and case are ignored, so " DCML " and "Osc" pass while "pdf"
            // throws; a null format throws NullReferenceException from Trim.
            var lowerCaseFormat = format.Trim().ToLowerInvariant();
            if (lowerCaseFormat == "osc" || lowerCaseFormat == "dcml")
            {
                return;
            }

            // The message keeps the original, untrimmed value so the client sees exactly what it
            // sent.
            throw new InvalidOrderFormatException("Invalid format: " + format);
        }

        private static FileTokenList ExtractFileTokenList(InstructionProgress progress)
        {
            // Tokens are copied in the order of FileInformation; an instruction with no files
            // yields an empty list, not null.
            var tokenCollection = new Collection<string>();

            foreach (var fileInformation in progress.FileInformation)
            {
                tokenCollection.Add(fileInformation.FileToken);
            }

            return new FileTokenList(tokenCollection);
        }

        private static string ConvertToStateResponseState(InstructionState instructionState)
        {
            // Maps the internal state to the wire strings clients compare against; Unavailable is
            // reported as unknown rather than by its own name.
            switch (instructionState)
            {
                case InstructionState.Processing:
                    return "processing";
                case InstructionState.Finished:
                    return "finished";
                case InstructionState.Error:
                    return "error";
                case InstructionState.Unavailable:
                    return "unknown";
                default:
                    throw new InvalidOperationException("Unknown instruction state: " + instructionState);
            }
        }

        private void DumpOrderState()
        {
            // The depot dump is prefixed with a header line and written at trace level, so it only
            // adds a log entry and changes no state.
            var orderState = "Order State\r\n" + this.orderStateDepot.Dump();
            this.logger.Trace(orderState);
        }
    }
}
