/*
 * Logs a processing-step exception as an error, with a message built under invariant culture that
 * quotes the exception's message in backticks.
 */
namespace Melrotra.Documents
{
    using System;
    using System.Globalization;
    using Logging;

    public static class DocumentProcessingLogExtensionMethods
    {
        public static void LogExceptionOfProcessingStep(this ILogger logger, Exception exception)
        {
            var message = string.Format(CultureInfo.InvariantCulture, "Error while processing: `{0}`.", exception.Message);
            logger.Error(exception, message);
        }
    }
}
