/*
 * Extends ILogger with a warning that names a shortcut that could not be resolved.
 */
using Melrotra.Logging;

namespace Melrotra.IO.PathResolving
{
    public static class PathResolvingLogExtensionMethods
    {
        public static void LogShortcutNotResolved(this ILogger logger, string shortcut)
        {
            logger.Warn("Shortcut `{0}` could not be resolved.", shortcut);
        }
    }
}
