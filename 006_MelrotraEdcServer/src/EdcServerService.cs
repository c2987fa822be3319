/*
 * Implements the public web operations. Each one logs the request, opens a fresh channel to the
 * Windows service through IWindowsServiceFactory, forwards the call and converts the reply into
 * the public contract types. Failures never escape: every operation catches them, logs them and
 * sets the HTTP status on the current web operation context through
 * LogExceptionAndSetHttpStatusCode, then returns null or nothing. A not-found fault becomes 404,
 * an invalid order format fault becomes 501, and anything else becomes 500. Order creation also
 * derives the solution and project ids from the request's application path through
 * IOrderRequestCreator.
 */
using System;
using System.IO;
using System.Net;
using System.ServiceModel;
using Melrotra.EdcServer.Common;
using Melrotra.EdcServer.Contract;
using Melrotra.EdcServer.WindowsService.Contract;
using Melrotra.Logging;

namespace Melrotra.EdcServer
{
    public abstract class EdcServerService : IEdcServerService
    {
        private readonly ILogger logger;
        private readonly IOrderRequestCreator orderRequestCreator;
        private readonly ICallerAddressRetriever callerAddressRetriever;
        private readonly IRequestContextRetriever requestContextRetriever;
        private readonly IWindowsServiceFactory windowsServiceFactory;
        private readonly WebOperationContextWrapper webOperationContextWrapper;

        protected EdcServerService(
            ILogger logger,
            IOrderRequestCreator orderRequestCreator,
            ICallerAddressRetriever callerAddressRetriever,
            IRequestContextRetriever requestContextRetriever,
            IWindowsServiceFactory windowsServiceFactory,
            WebOperationContextWrapper webOperationContextWrapper)
        {
            this.logger = logger;
            this.orderRequestCreator = orderRequestCreator;
            this.callerAddressRetriever = callerAddressRetriever;
            this.requestContextRetriever = requestContextRetriever;
            this.windowsServiceFactory = windowsServiceFactory;
            this.webOperationContextWrapper = webOperationContextWrapper;
        }

        /// <summary>
        /// Only Format is taken from the public request; the solution and project ids come from the
        /// application path in the request context. A path with fewer than three segments makes the
        /// creator throw, and the general catch turns that into a 500 response with a null result.
        /// </summary>
        public PublicCreateOrderResponse CreateOrder(PublicCreateOrderRequest publicCreateOrderRequest)
        {
            try
            {
                var callerAddress = callerAddressRetriever.RetrieveCurrentCaller();
                var requestContext = requestContextRetriever.Get();
                var createOrderRequest = orderRequestCreator.Create(publicCreateOrderRequest.Format, requestContext);
                logger.LogReceivingCreateOrderRequest(callerAddress, requestContext, createOrderRequest);
                // A new channel for every call: the factory binding is transient and the provider
                // creates a channel each time it is asked.
                IEdcServerWindowsService professionalEngineService = windowsServiceFactory.Create();
                string orderToken = professionalEngineService.CreateOrder(createOrderRequest);
                var createOrderResponse = new PublicCreateOrderResponse() { OrderToken = orderToken };

                return createOrderResponse;
            }
            catch (FaultException<InvalidOrderFormatFault> exception)
            {
                LogExceptionAndSetHttpStatusCode(exception, HttpStatusCode.NotImplemented);
            }
            catch (Exception exception)
            {
                LogExceptionAndSetHttpStatusCode(exception, HttpStatusCode.InternalServerError);
            }

            // Reached only after a caught exception; the status code set in the catch is what
            // tells the client what failed.
            return null;
        }

        public void UploadFile(string orderToken, PublicUploadFileRequest publicUploadFileRequest)
        {
            // Set before the try block, so the reply carries no body whether the upload succeeds
            // or fails.
            webOperationContextWrapper.SuppressEntityBody();
            try
            {
                logger.LogReceivingUploadFileRequest(callerAddressRetriever, orderToken, publicUploadFileRequest);
                IEdcServerWindowsService edcServerWindowsService = windowsServiceFactory.Create();
                var request = publicUploadFileRequest.ConvertToInternalRequest();
                edcServerWindowsService.UploadFile(orderToken, request);
            }
            catch (FaultException<ResourceNotFoundFault> exception)
            {
                LogExceptionAndSetHttpStatusCode(exception, HttpStatusCode.NotFound);
            }
            catch (Exception exception)
            {
                LogExceptionAndSetHttpStatusCode(exception, HttpStatusCode.InternalServerError);
            }
        }

        public PublicCreateInstructionResponse CreateInstruction(string orderToken, Stream content)
        {
            try
            {
                // The whole request stream is read as the instruction text before the call is
                // logged or forwarded.
                var instruction = content.GetAsString();
                logger.LogReceivingCreateInstructionRequest(callerAddressRetriever, orderToken, instruction);
                IEdcServerWindowsService edcServerWindowsService = windowsServiceFactory.Create();
                string instructionToken = edcServerWindowsService.CreateInstruction(orderToken, instruction);

                return new PublicCreateInstructionResponse() { InstructionToken = instructionToken };
            }
            catch (FaultException<ResourceNotFoundFault> exception)
            {
                LogExceptionAndSetHttpStatusCode(exception, HttpStatusCode.NotFound);
            }
            catch (Exception exception)
            {
                LogExceptionAndSetHttpStatusCode(exception, HttpStatusCode.InternalServerError);
            }

            return null;
        }

        public PublicInstructionStateResponse GetInstructionState(string orderToken, string instructionToken)
        {
            try
            {
                logger.LogReceivingGetStateRequest(callerAddressRetriever, orderToken, instructionToken);
                IEdcServerWindowsService edcServerWindowsService = windowsServiceFactory.Create();
                InstructionStateResponse instructionStateResponse = edcServerWindowsService.GetInstructionState(orderToken, instructionToken);
                // The conversion turns a null token list into an empty one, so the public response
                // always has a list.
                return instructionStateResponse.ConvertToPublicResponse();
            }
            catch (FaultException<ResourceNotFoundFault> exception)
            {
                LogExceptionAndSetHttpStatusCode(exception, HttpStatusCode.NotFound);
            }
            catch (Exception exception)
            {
                LogExceptionAndSetHttpStatusCode(exception, HttpStatusCode.InternalServerError);
            }

            return null;
        }

        public PublicFileDownloadResponse GetInstructionReport(string orderToken, string instructionToken)
        {
            try
            {
                logger.LogReceivingGetReportRequest(callerAddressRetriever, orderToken, instructionToken);
                IEdcServerWindowsService edcServerWindowsService = windowsServiceFactory.Create();
                // The report is looked up by order and instruction token and returned in the same
                // public download shape that DownloadFile uses.
                FileDownloadResponse processingReportResponse = edcServerWindowsService.DownloadProcessingReport(orderToken, instructionToken);
                return processingReportResponse.ConvertToPublicResponse();
            }
            catch (FaultException<ResourceNotFoundFault> exception)
            {
                LogExceptionAndSetHttpStatusCode(exception, HttpStatusCode.NotFound);
            }
            catch (Exception exception)
            {
                LogExceptionAndSetHttpStatusCode(exception, HttpStatusCode.InternalServerError);
            }

            return null;
        }

        public PublicFileDownloadResponse DownloadFile(string orderToken, string fileToken)
        {
            try
            {
                logger.LogReceivingDownloadFileRequest(callerAddressRetriever, fileToken);
                IEdcServerWindowsService edcServerWindowsService = windowsServiceFactory.Create();
                FileDownloadResponse fileDownloadResponse = edcServerWindowsService.DownloadFile(fileToken);
                return fileDownloadResponse.ConvertToPublicResponse();
            }
            catch (FaultException<ResourceNotFoundFault> exception)
            {
                LogExceptionAndSetHttpStatusCode(exception, HttpStatusCode.NotFound);
            }
            catch (Exception exception)
            {
                LogExceptionAndSetHttpStatusCode(exception, HttpStatusCode.InternalServerError);
            }

            return null;
        }

        /// <summary>
        /// There is no not-found mapping here, so any failure, a ResourceNotFoundFault included,
        /// yields 500; the entity body is suppressed first, as in UploadFile.
        /// </summary>
        public void CleanUpOrder(string orderToken)
        {
            webOperationContextWrapper.SuppressEntityBody();
            try
            {
                logger.LogReceivingCleanUpRequest(callerAddressRetriever, orderToken);
                IEdcServerWindowsService edcServerWindowsService = windowsServiceFactory.Create();
                edcServerWindowsService.CleanUpOrder(orderToken);
            }
            catch (Exception exception)
            {
                LogExceptionAndSetHttpStatusCode(exception, HttpStatusCode.InternalServerError);
            }
        }

        /// <summary>
        /// Logs first and then sets the status. SetHttpReturnCode writes to
        /// WebOperationContext.Current.OutgoingResponse, so these operations must run inside a WCF
        /// web operation.
        /// </summary>
        private void LogExceptionAndSetHttpStatusCode(Exception exception, HttpStatusCode httpStatusCode)
        {
            logger.LogRequestExecutionCompletedWithException(exception);
            webOperationContextWrapper.SetHttpReturnCode(httpStatusCode);
        }
    }
}
