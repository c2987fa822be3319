/*
 * Builds the warning text for a bookmark that cannot be found by name and logs it as a warning.
 * The formatter can also be called on its own to get the text without logging it.
 */
namespace Melrotra.Documents.SmartContents.Inserting
{
    using Melrotra.Logging;

    public static class SmartContentInserterLogExtensionMethods
    {
        public static void LogBookmarkDoesNotExist(this ILogger logger, string bookmarkName)
        {
            logger.Warn(FormatBookmarkDoesNotExist(bookmarkName));
        }

        public static string FormatBookmarkDoesNotExist(string bookmarkName)
        {
            return $@"Cannot insert content at bookmark `{bookmarkName}` because bookmark does not exist.";
        }
    }
}
