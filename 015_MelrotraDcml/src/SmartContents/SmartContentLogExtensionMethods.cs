/*
 * Builds and logs the warnings for a SmartContent picture or plain text skipped during parsing.
 * The message text comes from the public Format methods, and the Log methods pass that text to
 * Warn.
 */
using Melrotra.Logging;

namespace Melrotra.Dcml.SmartContents
{
    public static class SmartContentLogExtensionMethods
    {
        public static void LogPictureSkipped(this ILogger logger, string contentId, string contentControlTag, string source)
        {
            logger.Warn(FormatPictureSkippedMessage(contentId, contentControlTag, source));
        }

        public static string FormatPictureSkippedMessage(string contentId, string contentControlTag, string source)
        {
            // A null tag or source is printed as <null>, while a null contentId concatenates as
            // nothing; e.g. ("c1", null, "a.png") ends with ContentControlTag=`<null>`,
            // Source=`a.png`.
            return "Skipped picture in SmartContent `" + contentId + "` because it is incomplete. ContentControlTag=`" + (contentControlTag ?? "<null>") +  "`, Source=`" + (source ?? "<null>") + "`.";
        }

        public static void LogPlainTextSkipped(this ILogger logger, string contentId)
        {
            logger.Warn(FormatPlainTextSkippedMessage(contentId));
        }

        public static string FormatPlainTextSkippedMessage(string contentId)
        {
            return "Skipped plain text in SmartContent `" + contentId + "` because tag for plain text content control is missing" ;
        }

    }
}
