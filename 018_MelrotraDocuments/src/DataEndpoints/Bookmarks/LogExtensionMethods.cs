/*
 * Builds the warning text for a bookmark update whose name is absent from the document, and logs
 * it. The Format method also returns the same text without logging.
 */
namespace Melrotra.Documents.DataEndpoints.Bookmarks;

using Melrotra.Logging;

public static class LogExtensionMethods
{
	public static void LogBookmarkDoesNotExistWhileUpdatingBookmarkText(this ILogger logger, string bookmarkName)
		=> logger.Warn(FormatBookmarkDoesNotExistWhileUpdatingBookmarkText(bookmarkName));

	public static string FormatBookmarkDoesNotExistWhileUpdatingBookmarkText(string bookmarkName) => $"Cannot update bookmark `{bookmarkName}` with text because bookmark does not exist.";
}
