/*
 * Logs a warning that names the unknown function and says it is replaced by an empty string.
 */
using Melrotra.Logging;

namespace Melrotra.Functions.Unknown
{
    public static class UnknownEvaluableLogExtensionMethods
    {
        public static void LogUnknownFunctionFound(this ILogger logger, string unknownFunctionName)
        {
            logger.Warn("Unknown function `{0}` found. Replacing with empty string", unknownFunctionName);
        }
    }
}
