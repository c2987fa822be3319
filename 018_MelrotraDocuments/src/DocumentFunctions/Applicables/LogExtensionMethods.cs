/*
 * Writes the warning for an applicable that could not be recognised. The name is formatted into a
 * fixed message with the invariant culture, so the text does not vary with the current culture.
 */
using System.Globalization;
using Melrotra.Logging;

namespace Melrotra.Documents.DocumentFunctions.Applicables
{
    public static class LogExtensionMethods
    {
        public static void LogUnknownApplicableFound(this ILogger logger, string unknownApplicableName)
        {
            logger.Warn(FormatUnknownApplicableFoundMessage(unknownApplicableName));
        }

        public static string FormatUnknownApplicableFoundMessage(string unknownApplicableName)
        {
            return string.Format(CultureInfo.InvariantCulture, "Unknown applicable `{0}` found. Replacing with empty string", unknownApplicableName);
        }
    }
}
