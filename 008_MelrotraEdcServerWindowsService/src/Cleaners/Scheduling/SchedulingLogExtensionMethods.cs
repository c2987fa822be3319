/*
 * Formats and writes the clean-up job's log messages. Each Log method builds its text with the
 * matching public Format method and passes it to the logger: an info entry when a run starts and a
 * warning when the scheduled fire time is missing.
 */
using System;
using Melrotra.Logging;

namespace Melrotra.EdcServer.WindowsService.Cleaners.Scheduling
{
    public static class SchedulingLogExtensionMethods
    {
        public static void LogScheduledCleanUpStarted(this ILogger logger, DateTimeOffset scheduledFireTimeUtc, DateTime deletionThreshold, DateTimeOffset? nextFireTimeUtc)
        {
            var message = FormatCleanUpStartedMessage(scheduledFireTimeUtc, deletionThreshold, nextFireTimeUtc);
            logger.Info(message);
        }

        public static string FormatCleanUpStartedMessage(DateTimeOffset scheduledFireTimeUtc, DateTime deletionThreshold, DateTimeOffset? nextFireTimeUtc)
        {
            // nextFireTimeUtc may be null, which interpolates as empty text between the backticks.
            return $"Scheduled clean up started at `{scheduledFireTimeUtc}` deleting everything older than `{deletionThreshold}`. Next scheduled execution at `{nextFireTimeUtc}`.";
        }

        public static void LogScheduledFireTimeNotSet(this ILogger logger)
        {
            var message = FormatScheduledFireTimeNotSetMessage();
            logger.Warn(message);
        }

        public static string FormatScheduledFireTimeNotSetMessage()
        {
            return $"Scheduled fire time not set while executing clean up job";
        }
    }
}
