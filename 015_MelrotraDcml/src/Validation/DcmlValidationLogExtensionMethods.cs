/*
 * Logs, as a warning, the fixed message that a statement has no output profile;
 * DcmlStatementValidator.IsValid uses it.
 */
using Melrotra.Logging;

namespace Melrotra.Dcml.Validation
{
    public static class DcmlValidationLogExtensionMethods
    {
        public const string NoOutputProfileFoundMessage = "No output profile found in statement.";

        public static void LogNoOutputsFound(this ILogger logger)
        {
            logger.Warn(NoOutputProfileFoundMessage);
        }
    }
}
