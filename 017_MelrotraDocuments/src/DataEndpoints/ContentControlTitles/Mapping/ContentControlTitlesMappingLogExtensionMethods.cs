/*
 * Logging helpers for content control title mapping. Each Log method writes a warning whose text
 * comes from its public Format counterpart, so the same message can also be built without a
 * logger.
 */
using Melrotra.Logging;

namespace Melrotra.Documents.DataEndpoints.ContentControlTitles.Mapping
{
    public static class ContentControlTitlesMappingLogExtensionMethods
    {
        public static void LogShortenedContentControlTitle( this ILogger logger, string originalTitle, string shortenedTitle )
        {
            logger.Warn( FormatShortenedContentControlTitle( originalTitle, shortenedTitle ) );
        }

        public static string FormatShortenedContentControlTitle( string originalTitle, string shortenedTitle )
        {
            return $"Title of content control `{originalTitle}` has been shortened to `{shortenedTitle}`.";
        }

        /// <summary>
        /// Takes the tag that could not be matched to any content control in the document, as the
        /// message text states.
        /// </summary>
        public static void LogContentControlWithTagDoesNotExist( this ILogger logger, string tag )
        {
            logger.Warn( FormatContentControlWithTagDoesNotExist( tag ) );
        }

        public static string FormatContentControlWithTagDoesNotExist( string contentControlTitleName )
        {
            return $"No content control with tag `{contentControlTitleName}` defined in document.";
        }
    }
}
