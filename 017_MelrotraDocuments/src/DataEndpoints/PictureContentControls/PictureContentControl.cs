/*
 * A picture content control endpoint identified by name, with log helpers for a missing media item
 * and for a control whose tag cannot be found.
 */
using Melrotra.Logging;

namespace Melrotra.Documents.DataEndpoints.PictureContentControls
{
    public class PictureContentControl : DataEndpoint<NameDataEndpointIdentifier>
    {
        public PictureContentControl(string name, string value)
            : base(new NameDataEndpointIdentifier(name), value)
        {
        }

        public string Name => Identifier.Name;
    }

    public static class PictureContentControlLogExtensionMethods
    {
        public static void LogMediaNotFound(this ILogger logger, string mediaPath)
        {
            logger.Debug("Cannot find media `{0}`.", mediaPath);
        }

        public static void LogPictureContentControlWithTagNotFound(this ILogger logger, string tag)
        {
            logger.Warn(FormatPictureContentControlWithTagNotFound(tag));
        }

        /// <summary>
        /// Kept apart from the logging call so the warning text can be built without a logger; tag
        /// Logo gives "Cannot find picture content control with tag `Logo`."
        /// </summary>
        public static string FormatPictureContentControlWithTagNotFound(string tag)
        {
            return "Cannot find picture content control with tag `" + tag + "`.";
        }
    }
}
