/*
 * A Media endpoint keyed by name, plus Debug-level log messages for media paths that cannot be
 * resolved and for media files that are missing.
 */
using Melrotra.Logging;

namespace Melrotra.Documents.DataEndpoints.Media
{
    public class Media : DataEndpoint<NameDataEndpointIdentifier>
    {
        public Media(string name, string value)
            : base(new NameDataEndpointIdentifier(name), value)
        {
        }

        /// <summary>
        /// Reads through to the identifier, so it always equals Identifier.Name and
        /// Identifier.Label.
        /// </summary>
        public string Name => Identifier.Name;
    }

    public static class MediaLogExtensionMethods
    {
        public static void LogMediaPathCannotBeResolved(this ILogger logger, string mediaPath)
        {
            logger.Debug("Cannot resolved media path `{0}`.", mediaPath);
        }

        public static void LogMediaFileNotFound(this ILogger logger, string mediaPath)
        {
            logger.Debug("Cannot find media file `{0}`.", mediaPath);
        }
    }
}
