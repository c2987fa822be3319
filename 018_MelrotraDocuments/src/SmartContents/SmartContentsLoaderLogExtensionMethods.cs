/*
 * Builds the log messages for loading smart contents and writes them. Each Log method formats its
 * text with the matching public Format method. Four of them write it with ILogger.Warn, while the
 * exception case writes it with ILogger.Error together with the exception. Every message names the
 * content id in backticks, and path messages show the path as its string form.
 */
using Melrotra.Logging;
using Appccelerate.IO;

namespace Melrotra.Documents.SmartContents
{
    public static class SmartContentsLoaderLogExtensionMethods
    {
        public static void LogSmartContentCannotBeLocated(this ILogger logger, string idOfContent)
        {
            logger.Warn(FormatSmartContentCannotBeFound(idOfContent));
        }

        public static void LogSmartContentLoaderCannotBeSelected(this ILogger logger, string idOfContent, AbsoluteFilePath smartContentPath)
        {
            logger.Warn(FormatSmartContentLoaderCannotBeSelected(idOfContent, smartContentPath));
        }

        public static void LogDataForSmartContentCannotBeLoaded(this ILogger logger, string idOfContent, AbsoluteFilePath smartContentPath)
        {
            logger.Warn(FormatDataForSmartContentCannotBeLoaded(idOfContent, smartContentPath));
        }

        public static void LogSmartContentWithInsertionPositionDocumentStart(this ILogger logger, string idOfContent)
        {
            logger.Warn(FormatSmartContentWithInsertionPositionDocumentStart(idOfContent));
        }

        public static void LogExceptionOfSmartContentLoading(this ILogger logger, string idOfContent, System.Exception exception)
        {
            // The exception goes to the logger alongside the message, which itself names only the
            // content id.
            logger.Error(exception, FormatExceptionOfSmartContentLoading(idOfContent));
        }

        public static string FormatSmartContentCannotBeFound(string idOfContent)
        {
            // Example: id Invoice gives "Smart content with id `Invoice` cannot be found."
            return $"Smart content with id `{idOfContent}` cannot be found.";
        }

        public static string FormatSmartContentLoaderCannotBeSelected(string idOfContent, AbsoluteFilePath smartContentPath)
        {
            // The double cast turns the AbsoluteFilePath into its string path for the message.
            return $"Loader for smart content with id `{idOfContent}` and path `{(string)(AbsolutePath)smartContentPath}` cannot be selected.";
        }

        public static string FormatDataForSmartContentCannotBeLoaded(string idOfContent, AbsoluteFilePath smartContentPath)
        {
            return $"Data for smart content with id `{idOfContent}` and path `{(string)(AbsolutePath)smartContentPath}` cannot be loaded.";
        }

        public static string FormatSmartContentWithInsertionPositionDocumentStart(string idOfContent)
        {
            // Flags an insertion position called DocumentStart as unsupported, with the content id
            // as its only detail.
            return $"Smart content with id `{idOfContent}` defines unsupported insertion position `DocumentStart`.";
        }

        public static string FormatExceptionOfSmartContentLoading(string idOfContent)
        {
            return $"Exception occurred when loading smart content with id `{idOfContent}`.";
        }
    }
}
