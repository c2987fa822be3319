/*
 * Logs a rejected language value as a warning, passing the exception and its message as the log
 * text.
 */
using Melrotra.Logging;
using System;

namespace Melrotra.Dcml.Languages.Instruction
{
    public static class LanguageLogExtensionMethods
    {
        public static void LogLanguageIsInvalid(this ILogger logger, ArgumentException ex)
        {
            logger.Warn(ex, ex.Message);
        }
    }
}
