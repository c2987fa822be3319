/*
 * Logs solution update failures at error level with a common prefix.
 */
using Melrotra.Logging;
using System;

namespace Melrotra.EdcServer.SolutionUploadService.SolutionUpload
{   
    public static class SolutionUploadLogExtensionMethods
    {   
        private const string SolutionUploadPrefix = "Solution Upload: ";

        /// <summary>
        /// Passes the exception itself along with a message built from its Message.
        /// </summary>
        public static void LogSolutionUpdateFailed(this ILogger logger, Exception exception)
        {            
            logger.Error(exception, FormatSolutionUpdateFailed(exception.Message));
        }

        /// <summary>
        /// E.g. "disk full" becomes "Solution Upload: an error occurred while updating solution.
        /// disk full".
        /// </summary>
        public static string FormatSolutionUpdateFailed(string errorMessage)
        {
            return SolutionUploadPrefix + "an error occurred while updating solution. " + errorMessage;
        }
    }
}
