using Melrotra.Logging;
using Appccelerate.IO;

namespace Melrotra.Documents.SmartContents
{
    /// <summary>
    /// Message texts for the smart content loading outcomes; each Log method writes exactly its
    /// Format counterpart, as a warning except for exceptions, which are logged as errors with the
    /// exception attached.
    /// </summary>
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
            logger.Error(exception, FormatExceptionOfSmartContentLoading(idOfContent));
        }

        public static string FormatSmartContentCannotBeFound(string idOfContent)
        {
            var message = $"Smart content with id `{idOfContent}` cannot be found.";

            return message;
        }

        public static string FormatSmartContentLoaderCannotBeSelected(string idOfContent, AbsoluteFilePath smartContentPath)
        {
            // The path is written as its full absolute string so the log shows which file was
            // picked.
            var message = $"Loader for smart content with id `{idOfContent}` and path `{(string)(AbsolutePath)smartContentPath}` cannot be selected.";

            return message;
        }

        public static string FormatDataForSmartContentCannotBeLoaded(string idOfContent, AbsoluteFilePath smartContentPath)
        {
            var message = $"Data for smart content with id `{idOfContent}` and path `{(string)(AbsolutePath)smartContentPath}` cannot be loaded.";

            return message;
        }

        /// <summary>
        /// Refers to the insertion position setting read from the package metadata; the position is
        /// named as unsupported rather than silently changed.
        /// </summary>
        public static string FormatSmartContentWithInsertionPositionDocumentStart(string idOfContent)
        {
            var message = $"Smart content with id `{idOfContent}` defines unsupported insertion position `DocumentStart`.";

            return message;
        }

        public static string FormatExceptionOfSmartContentLoading(string idOfContent)
        {
            var message = $"Exception occurred when loading smart content with id `{idOfContent}`.";

            return message;
        }
    }
}
