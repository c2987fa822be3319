/*
 * Logs and formats the warning for a save option name that matched no property, quoting the name,
 * the value and the full option string.
 */
using Melrotra.Logging;

namespace Melrotra.Dcml.Delivering.Saving
{
    public static class SavingLogExtensionMethods
    {
        public static void LogSaveOptionPropertyNotFound(this ILogger logger, string propertyName, string propertyValue, string saveOptionString)
        {
            logger.Warn(FormatSaveOptionPropertyNotFound(propertyName, propertyValue, saveOptionString));
        }

        public static string FormatSaveOptionPropertyNotFound(string propertyName, string propertyValue, string saveOptionString)
        {
            // For example "Foo", "1" and "Foo=1" give: Fileformat save option `Foo` with value `1`
            // not found. Save option string was `Foo=1`.
            return $"Fileformat save option `{propertyName}` with value `{propertyValue}` not found. Save option string was `{saveOptionString}`.";
        }
    }
}
