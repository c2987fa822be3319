/*
 * Writes and formats the info messages logged when a solution is read and parsed. Each Log method
 * delegates to its public Format counterpart, so the exact message text can also be built without
 * a logger.
 */
using Melrotra.Logging;

namespace Melrotra.Solutions.Parsing
{
    public static class LoggingExtensionMethods
    {
        public static void LogLoadingSolutionFromPath(this ILogger logger, string path)
        {
            logger.Info(FormatLoadingSolutionFromPath(path));
        }

        public static void LogParsingSolutionWithLocationType(this ILogger logger, string locationType)
        {
            logger.Info(FormatParsingSolutionWithLocationType(locationType));
        }

        public static string FormatLoadingSolutionFromPath(string path)
        {
            return "Loading solution from path `" + path + "`.";
        }

        public static string FormatParsingSolutionWithLocationType(string locationType)
        {
            return "Parsing solution with location type `" + locationType + "`.";
        }
    }
}
