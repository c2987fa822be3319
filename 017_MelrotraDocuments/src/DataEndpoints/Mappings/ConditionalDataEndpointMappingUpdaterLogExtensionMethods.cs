/*
 * Formats and logs, at error level, an exception raised while a conditional mapping updater runs,
 * naming the updater's runtime type.
 */
using System;
using System.Globalization;
using Appccelerate.Formatters;
using Melrotra.Logging;

namespace Melrotra.Documents.DataEndpoints.Mappings
{
    public static class ConditionalDataEndpointMappingUpdaterLogExtensionMethods
    {
        public static void LogExceptionOfUpdatingMapping(this ILogger logger, IConditionalDataEndpointMappingUpdater updatingStep, Exception exception)
        {
            var message = FormatExceptionOfUpdatingMapping(updatingStep.GetType().FullNameToString(), exception.Message);
            logger.Error(exception, message);
        }

        public static string FormatExceptionOfUpdatingMapping(string updaterName, string exceptionMessage)
        {
            // Invariant culture keeps the message text the same regardless of the thread's culture
            // settings.
            return string.Format(
                CultureInfo.InvariantCulture,
                "Error in conditional data end point mapping updating `{0}`: `{1}`.",
                updaterName,
                exceptionMessage);
        }
    }
}
