/*
 * Builds and logs, as a warning, the message for a Block call with no separator.
 */
using Melrotra.Logging;

namespace Melrotra.Functions.Block
{
    public static class BlockLogExtensionMethods
    {
        public static void LogNoSeparatorDefined(this ILogger logger )
        {
            logger.Warn(FormatNoSeparatorDefined());
        }

        /// <summary>
        /// Returns the message text on its own, separate from the logging call.
        /// </summary>
        public static string FormatNoSeparatorDefined()
        {
            return "No separator defined for Block function.";
        }
    }
}
