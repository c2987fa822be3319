/*
 * Builds and writes the service's request log messages, each prefixed with a fixed tag naming the
 * service. Most requests have a pair of methods: a public Format method that returns the message
 * string, and an ILogger extension that writes it. The same text can therefore be produced without
 * a logger. Polling, clean-up, version and unhandled-exception messages are instead written
 * directly with format placeholders. Order, instruction, upload, download and listing requests log
 * at Info; polling and clean-up at Debug; full instruction text at Trace; missing resources at
 * Warn; unhandled exceptions at Error.
 */
using System;
using Melrotra.EdcServer.WindowsService.Orders;
using Melrotra.Logging;

namespace Melrotra.EdcServer.WindowsService;

public static class LogExtensionMethods
{
    private const string EdcServerWindowsServicePrefix = "EDC Server Windows Service: ";

    #region Logging extensions

    public static void LogReceivingCreateOrderRequest(this ILogger logger, string orderToken, string format)
    {
        logger.Info(FormatReceivingCreateOrderRequestMessage(orderToken, format));

    }

    public static string FormatReceivingCreateOrderRequestMessage(string orderToken, string format)
    {
        return EdcServerWindowsServicePrefix +
               "executes order creation (order token `" +
               orderToken +
               "`) in `" +
               format +
               "` format.";
    }

    /// <summary>
    /// Writes a one-line Info summary that gives only the instruction's length. It then writes the
    /// full instruction text at Trace level, framed by newline/carriage-return breaks and an EOF
    /// marker.
    /// </summary>
    public static void LogReceivingCreateInstructionRequest(this ILogger logger, string orderToken, string instructionToken, string instruction)
    {
        logger.Info(FormatReceivingCreateInstructionRequestMessage(orderToken, instructionToken, instruction));
        logger.Trace("Received instruction (instruction token `{0}`):\n\r{1}\n\r-- EOF --", instructionToken, instruction);
    }

    /// <summary>
    /// The instruction must not be null, since its Length is read. For example, a 1200-character
    /// instruction yields "... with an instruction length of `1200` characters."
    /// </summary>
    public static string FormatReceivingCreateInstructionRequestMessage(string orderToken, string instructionToken, string instruction)
    {
        return EdcServerWindowsServicePrefix +
               "executes instruction creation (order token `" +
               orderToken +
               "` | instruction token `" +
               instructionToken +
               "`) with an instruction length of `" +
               instruction.Length +
               "` characters.";
    }

    public static void LogReceivingGetInstructionStateRequest(this ILogger logger, string orderToken, string instructionToken)
    {
        // The prefix already ends in a space, which is why the template reads "{0}is" with no gap.
        logger.Debug("{0}is polling instruction (token `{1}`) of order (token `{2}`).", EdcServerWindowsServicePrefix, instructionToken, orderToken);
    }

    public static void LogReceivingDownloadFileRequest(this ILogger logger, string fileToken)
    {
        logger.Info(FormatReceivingDownloadFileRequestMessage(fileToken));
    }

    public static string FormatReceivingDownloadFileRequestMessage(string fileToken)
    {
        return EdcServerWindowsServicePrefix +
               "is downloading file (token `" +
               fileToken +
               "`).";
    }

    public static void LogReceivingCleanUpRequest(this ILogger logger, string orderToken)
    {
        logger.Debug("{0}is cleaning up order (token `{1}`).", EdcServerWindowsServicePrefix, orderToken);
    }

    public static void LogVersionInformation(this ILogger logger, string version)
    {
        logger.Info("{0}Installed melrotra version:`{1}`).", EdcServerWindowsServicePrefix, version);
    }

    /// <summary>
    /// Logs at Warn with the exception attached, using the exception's own message behind the
    /// prefix as the text.
    /// </summary>
    public static void LogResourceNotFound(this ILogger logger, ResourceNotFoundException exception)
    {
        logger.Warn(exception, FormatResourceNotFoundMessage(exception.Message));
    }

    public static string FormatResourceNotFoundMessage(string errorMessage)
    {
        return EdcServerWindowsServicePrefix + errorMessage;
    }

    /// <summary>
    /// Logs at Error with the exception message inline, followed after a line break by the
    /// exception object itself.
    /// </summary>
    public static void LogRequestExecutionCompletedWithException(this ILogger logger, Exception exception)
    {
        logger.Error("{0}An unhandled exception occurred while processing a request: `{1}`.\n\r{2}",
            EdcServerWindowsServicePrefix, exception.Message, exception);
    }

    public static void LogReceivingUploadFileRequest(this ILogger logger, string orderToken, string fileId, int fileSize)
    {
        logger.Info(FormatReceivingUploadFileRequestMessage(orderToken, fileId, fileSize));
    }

    /// <summary>
    /// For file id `x` of 2048 bytes, the text ends "file id `x`) with a file size of `2048`
    /// bytes."
    /// </summary>
    public static string FormatReceivingUploadFileRequestMessage(string orderToken, string fileId, int fileSizeInBytes)
    {
        return EdcServerWindowsServicePrefix +
               "Received upload file request (order token `" +
               orderToken +
               "` | file id `" +
               fileId +
               "`) with a file size of `" +
               fileSizeInBytes +
               "` bytes.";
    }

    public static void LogReceivingDownloadProcessingReportRequest(this ILogger logger, string orderToken, string instructionToken)
    {
        logger.Info(FormatReceivingDownloadProcessingReportRequestMessage(orderToken, instructionToken));
    }

    public static string FormatReceivingDownloadProcessingReportRequestMessage(string orderToken, string instructionToken)
    {
        return EdcServerWindowsServicePrefix +
               "is downloading processing report (order token `" +
               orderToken +
               "` | instruction token `" +
               instructionToken +
               "`).";
    }
    
    public static void LogReceivingGetTemplatesListRequest(this ILogger logger, string languageCode)
    {
        logger.Info(FormatReceivingGetTemplatesListRequestMessage(languageCode));
    }

    /// <summary>
    /// A null, empty or whitespace-only language code leaves the language out. "de" gives "...
    /// executes getting templates list in language code `de`".
    /// </summary>
    public static string FormatReceivingGetTemplatesListRequestMessage(string languageCode)
    {
        if (string.IsNullOrWhiteSpace(languageCode))
        {
            return EdcServerWindowsServicePrefix +
                   "executes getting templates list";
        }

        return EdcServerWindowsServicePrefix +
               "executes getting templates list in language code `" +
               languageCode + "`";
    }

    public static void LogReceivingGetMasterPropertiesListRequest(this ILogger logger, string id, string languageCode, string fieldValues)
    {
        logger.Info(
         FormatReceivingGetMasterPropertiesListRequestMessage(id, languageCode, fieldValues));
    }

    /// <summary>
    /// Values are concatenated as given, so a null id, language code or field-values string appears
    /// as nothing between its backticks.
    /// </summary>
    public static string FormatReceivingGetMasterPropertiesListRequestMessage(string id, string languageCode, string fieldValues)
    {
        return EdcServerWindowsServicePrefix +
               "executes getting master-properties list with template id `" +
               id + "` , language code `" + languageCode + "` , field values `" + fieldValues + "`";
    }
    #endregion
}
