/*
 * Builds and writes the log lines for the web operations. Every message starts with a fixed
 * service prefix and is formatted with the invariant culture, so numbers look the same under any
 * server locale. Each Log method resolves the caller through ICallerAddressRetriever, or takes an
 * address already resolved, and passes ILogger a message from its public Format counterpart.
 * Requests to create orders, upload, create instructions, download files and read templates or
 * master properties are logged at info level; state polling, report downloads and clean-up go to
 * debug, and exceptions to error.
 */
using System;
using System.Globalization;
using Melrotra.EdcServer.Common;
using Melrotra.EdcServer.Contract;
using Melrotra.EdcServer.WindowsService.Contract;
using Melrotra.Logging;

namespace Melrotra.EdcServer
{
    public static class LogExtensionMethods
    {
        /// <summary>
        /// Starts every message. It already ends with a space, so each format places the backticked
        /// requestor right after {0}.
        /// </summary>
        private const string EdcServerServicePrefix = "EDC Server Web Service: ";

        #region ILogger

        public static void LogReceivingCreateOrderRequest(
            this ILogger logger,
            string callerAddress,
            RequestContext requestContext,
            CreateOrderRequest createOrderRequest)
        {
            // Only the URL is taken from the request context; the application path is not part of
            // the message.
            logger.Info(FormatReceivingCreateOrderRequest(callerAddress, createOrderRequest, requestContext.Url));
        }

        /// <summary>
        /// For example, requestor "host1", format "xml", solution "s1", project "p1" and URL "u"
        /// give "EDC Server Web Service: `host1` requests order creation in `xml` format for
        /// solution `s1` and project `p1` (URL: `u`)."
        /// </summary>
        public static string FormatReceivingCreateOrderRequest(
            string requestor,
            CreateOrderRequest createOrderRequest,
            string requestUrl)
        {
            var formattedOrderRequest = String.Format(
                CultureInfo.InvariantCulture,
                "{0}`{1}` requests order creation in `{2}` format for solution `{3}` and project `{4}` (URL: `{5}`).",
                EdcServerServicePrefix,
                requestor,
                createOrderRequest.Format,
                createOrderRequest.SolutionId,
                createOrderRequest.ProjectId,
                requestUrl);

            return formattedOrderRequest;
        }

        /// <summary>
        /// Resolves the caller itself, unlike the order-creation logger, which receives the address
        /// the service already retrieved.
        /// </summary>
        public static void LogReceivingUploadFileRequest(
            this ILogger logger,
            ICallerAddressRetriever callerAddressRetriever,
            string orderToken,
            PublicUploadFileRequest publicUploadFileRequest)
        {
            var requestor = callerAddressRetriever.RetrieveCurrentCaller();

            logger.Info(FormatReceivingUploadFileRequest(requestor, orderToken, publicUploadFileRequest));
        }

        public static string FormatReceivingUploadFileRequest(
            string requestor,
            string orderToken,
            PublicUploadFileRequest publicUploadFileRequest)
        {
            // A null Content is logged as the word NULL instead of a length; otherwise
            // Content.Length is written with the invariant culture, so 2048 is logged as `2048`
            // and not with a culture-specific separator.
            var formattedRequest = String.Format(
                CultureInfo.InvariantCulture,
                "{0}`{1}` uploads file `{2}` with a content length of `{3}` bytes (order token `{4}`).",
                EdcServerServicePrefix,
                requestor,
                publicUploadFileRequest.Id,
                publicUploadFileRequest.Content != null ? publicUploadFileRequest.Content.Length.ToString(CultureInfo.InvariantCulture) : "NULL",
                orderToken);

            return formattedRequest;
        }

        public static void LogReceivingCreateInstructionRequest(
            this ILogger logger,
            ICallerAddressRetriever callerAddressRetriever,
            string orderToken,
            string instruction)
        {
            var requestor = callerAddressRetriever.RetrieveCurrentCaller();

            logger.Info(FormatReceivingCreateInstructionRequest(requestor, orderToken, instruction.Length));
            // The full instruction text goes only to trace level, followed by an end marker; the
            // info line above carries only the character count.
            logger.Trace("Received instruction (order token `{0}`):\n\r{1}\n\r-- EOF --", orderToken, instruction);
        }

        public static string FormatReceivingCreateInstructionRequest(
            string requestor,
            string orderToken,
            int instructionLength)
        {
            var formattedRequest = String.Format(
                CultureInfo.InvariantCulture,
                "{0}`{1}` executes instruction creation (order token `{2}`) with an instruction length of `{3}` characters.",
                EdcServerServicePrefix,
                requestor,
                orderToken,
                instructionLength);

            return formattedRequest;
        }

        public static void LogReceivingGetStateRequest(
            this ILogger logger,
            ICallerAddressRetriever callerAddressRetriever,
            string orderToken,
            string instructionToken)
        {
            var requestor = callerAddressRetriever.RetrieveCurrentCaller();

            // Formatted by the logger's own argument overload, so there is no public Format
            // counterpart, and the message appears only when the logger's threshold includes
            // debug.
            logger.Debug(
                "{0}`{1}` is polling instruction (token `{2}`) of order (token `{3}`).",
                EdcServerServicePrefix,
                requestor,
                instructionToken,
                orderToken);
        }

        public static void LogReceivingGetReportRequest(
            this ILogger logger,
            ICallerAddressRetriever callerAddressRetriever,
            string orderToken,
            string instructionToken)
        {
            var requestor = callerAddressRetriever.RetrieveCurrentCaller();

            logger.Debug(
                "{0}`{1}` is downloading report from instruction (token `{2}`) of order (token `{3}`).",
                EdcServerServicePrefix,
                requestor,
                instructionToken,
                orderToken);
        }

        /// <summary>
        /// For example, requestor "host1" and file token "f7" give "EDC Server Web Service: `host1`
        /// is downloading file (token `f7`)."
        /// </summary>
        public static void LogReceivingDownloadFileRequest(
            this ILogger logger,
            ICallerAddressRetriever callerAddressRetriever,
            string fileToken)
        {
            var requestor = callerAddressRetriever.RetrieveCurrentCaller();

            logger.Info(FormatReceivingDownloadFileRequest(requestor, fileToken));
        }

        public static string FormatReceivingDownloadFileRequest(
            string requestor,
            string fileToken)
        {
            var formattedRequest = String.Format(
                CultureInfo.InvariantCulture,
                "{0}`{1}` is downloading file (token `{2}`).",
                EdcServerServicePrefix,
                requestor,
                fileToken);

            return formattedRequest;
        }

        public static void LogReceivingCleanUpRequest(
            this ILogger logger,
            ICallerAddressRetriever callerAddressRetriever,
            string orderToken)
        {
            var requestor = callerAddressRetriever.RetrieveCurrentCaller();

            // Debug level like the polling and report messages; the line carries only the prefix,
            // the caller and the order token.
            logger.Debug(
                "{0}`{1}` is cleaning up order (token `{2}`).",
                EdcServerServicePrefix,
                requestor,
                orderToken);
        }

        public static void LogRequestExecutionCompletedWithException(this ILogger logger, Exception exception)
        {
            logger.Error(FormatRequestExecutionCompletedWithException(exception));
        }

        /// <summary>
        /// Writes the exception message in backticks and then, after a line break, the exception's
        /// full ToString text, which includes its type, any inner exceptions and the stack trace.
        /// </summary>
        public static string FormatRequestExecutionCompletedWithException(Exception exception)
        {
            var prefixedExceptionMessage = String.Format(CultureInfo.InvariantCulture, "{0}An unhandled exception occured while processing a request: `{1}`.\n\r{2}", EdcServerServicePrefix, exception.Message, exception);
            return prefixedExceptionMessage;
        }

        /// <summary>
        /// Follows the same pattern as order creation: the caller address arrives already resolved,
        /// and only the URL is used from the request context.
        /// </summary>
        public static void LogReceivingGetTemplatesListRequest(
            this ILogger logger,
            string callerAddress,
            RequestContext requestContext,
            GetTemplatesListRequest getTemplatesListRequest)
        {
            logger.Info(FormatReceivingGetTemplatesListRequest(callerAddress, getTemplatesListRequest, requestContext.Url));
        }

        public static string FormatReceivingGetTemplatesListRequest(
            string requestor,
            GetTemplatesListRequest getTemplatesListRequest,
            string requestUrl)
        {
            var formattedRequest = String.Format(
                CultureInfo.InvariantCulture,
                "{0}`{1}` requests getting templates list in language code `{2}` for solution `{3}` and project `{4}` (URL: `{5}`).",
                EdcServerServicePrefix,
                requestor,
                getTemplatesListRequest.LanguageCode,
                getTemplatesListRequest.SolutionId,
                getTemplatesListRequest.ProjectId,
                requestUrl);

            return formattedRequest;
        }

        public static void LogReceivingGetMasterPropertiesListRequest(
            this ILogger logger,
            string callerAddress,
            RequestContext requestContext,
            GetMasterPropertiesListRequest getMasterPropertiesListRequest)
        {
            logger.Info(FormatReceivingGetMasterPropertiesListRequest(callerAddress, getMasterPropertiesListRequest, requestContext.Url));
        }

        public static string FormatReceivingGetMasterPropertiesListRequest(
            string requestor,
            GetMasterPropertiesListRequest getMasterPropertiesListRequest,
            string requestUrl)
        {
            // FieldValues is written as the raw string received; the template Id, language code,
            // solution, project and URL fill the remaining slots {2} to {7} in that order.
            var formattedRequest = String.Format(
                CultureInfo.InvariantCulture,
                "{0}`{1}` requests getting master-properties list with template id `{2}`, language code `{3}`, field values `{4}` for solution `{5}` and project `{6}` (URL: `{7}`).",
                EdcServerServicePrefix,
                requestor,
                getMasterPropertiesListRequest.Id,
                getMasterPropertiesListRequest.LanguageCode,
                getMasterPropertiesListRequest.FieldValues,
                getMasterPropertiesListRequest.SolutionId,
                getMasterPropertiesListRequest.ProjectId,
                requestUrl);

            return formattedRequest;
        }

        #endregion
    }
}
