/*
 * Gives the service-client log messages one format. Most log at Info with a fixed prefix and the
 * given values in backticks, while exceptions go to Error and plain messages go to Debug.
 */
using System;

using Melrotra.EdcServer.Contract;
using Melrotra.Logging;

namespace Melrotra.EdcServer.TestClient
{
    public static class LogExtensionMethods
    {
        public static void LogCallingRestMethod(this ILogger logger, string methodName, string transmittedData)
        {
            logger.Info("{0}Calling REST method `{1}` with data `{2}`", EdcServerClientPrefix, methodName, transmittedData);
        }

        public static void LogCreatedOrder(this ILogger logger, string resultingOrderToken)
        {
            logger.Info("{0}Order created successfully. Order token = `{1}`", EdcServerClientPrefix, resultingOrderToken);
        }

        public static void LogCreatedInstruction(this ILogger logger, string resultingInstructionToken)
        {
            logger.Info("{0}Instruction created successfully. Instruction token = `{1}`", EdcServerClientPrefix, resultingInstructionToken);
        }

        public static void LogInstructionPolled(this ILogger logger, PublicInstructionStateResponse response)
        {
            // Expects response.FileTokens to be non-null, because its Count is part of the
            // message.
            logger.Info("{0}Instruction polled successfully. response = `{1}` (`{2}` file tokens)", EdcServerClientPrefix, response.State, response.FileTokens.Count);
        }

        public static void LogFileDownloaded(this ILogger logger, PublicFileDownloadResponse response)
        {
            logger.Info("{0}File downloaded successfully. Filename = `{1}`", EdcServerClientPrefix, response.Name);
        }

        /// <summary>
        /// The exception is passed separately from the message so the logger can record its details
        /// with it.
        /// </summary>
        public static void LogException(this ILogger logger, string message, Exception exception)
        {
            logger.Error(exception, message);
        }

        public static void LogSimpleMessage(this ILogger logger, string message)
        {
            // Debug level, so the Info-level file rule set up by the bootstrapper filters these
            // messages out.
            logger.Debug(message);
        }

        // ReSharper disable once InconsistentNaming
        private const string EdcServerClientPrefix = "EDC Test Client: ";
    }
}
