/*
 * Builds and writes the warnings raised when a picture from a statement cannot be put into a smart
 * content. Each Log method passes the text of its matching Format method to ILogger.Warn. The
 * Format methods are public and can be called on their own to get the same text without logging.
 * Every message names the picture's content control tag and the smart content id; the two
 * picture-source cases also name where the picture was to come from.
 */
using Melrotra.Logging;

namespace Melrotra.Documents.SmartContents
{
    public static class PicturesFromStatementIntoSmartContentDocumentInserterLogExtensionMethods
    {
        public static void LogNoMatchingPictureContentControl(this ILogger logger, string idOfContent, string pictureContentControlTag)
        {
            logger.Warn(FormatNoMatchingPictureContentControl(idOfContent, pictureContentControlTag));
        }

        /// <summary>
        /// Example: id Offer and tag Logo give "Picture with Tag `Logo` could not be inserted into
        /// Smart content with id `Offer` because there is no matching PictureContentControl."
        /// </summary>
        public static string FormatNoMatchingPictureContentControl(string idOfContent, string pictureContentControlTag)
        {
            return $"Picture with Tag `{pictureContentControlTag}` could not be inserted into Smart content with id `{idOfContent}` because there is no matching PictureContentControl.";
        }

        public static void LogPictureCannotBeLoaded(this ILogger logger, string idOfContent, string pictureContentControlTag, string pictureSource)
        {
            logger.Warn(FormatPictureCannotBeLoaded(idOfContent, pictureContentControlTag, pictureSource));
        }

        public static string FormatPictureCannotBeLoaded(string idOfContent, string pictureContentControlTag, string pictureSource)
        {
            return $"Picture with Tag `{pictureContentControlTag}` could not be inserted into Smart content with id `{idOfContent}` because the picture could not be loaded from `{pictureSource}`.";
        }

        public static void LogPictureIsInvalid(this ILogger logger, string idOfContent, string pictureContentControlTag, string pictureSource)
        {
            logger.Warn(FormatPictureIsInvalid(idOfContent, pictureContentControlTag, pictureSource));
        }

        public static string FormatPictureIsInvalid(string idOfContent, string pictureContentControlTag, string pictureSource)
        {
            return $"Picture with Tag `{pictureContentControlTag}` could not be inserted into Smart content with id `{idOfContent}` because the picture at `{pictureSource}` is invalid.";
        }
    }
}
