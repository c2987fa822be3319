/*
 * Builds the warning logged when a report path cannot be resolved. The message embeds the path's
 * string form and states that no report was written.
 */
using Appccelerate.IO;
using Melrotra.Logging;

namespace Melrotra.Dcml.Reporting
{
    public static class ProcessingReportLogExtensionMethods
    {
        public static void LogCannotResolveReportPath(this ILogger logger, ShortcutPath reportPath)
        {
            logger.Warn(FormatCannotResolveReportPathMessage(reportPath));
        }

        public static string FormatCannotResolveReportPathMessage(ShortcutPath reportPath)
        {
            return $"Cannot resolve report path `{(string)reportPath}`. No report has been written.";
        }
    }
}
