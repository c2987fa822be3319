/*
 * Builds the warning for a master property database file that was not found, and logs it.
 */
using Appccelerate.IO;
using Melrotra.Logging;

namespace Melrotra.Dcml.MasterProperties.Loading
{
    public static class MasterPropertyLogExtensionMethods
    {
        public static void LogMasterPropertyDatabaseNotFound(this ILogger logger, AbsoluteFilePath databaseFilePath)
        {
            logger.Warn(FormatMasterPropertyDatabaseNotFound(databaseFilePath));
        }

        public static string FormatMasterPropertyDatabaseNotFound(AbsoluteFilePath databaseFilePath)
        {
            // The path is cast through AbsolutePath to string so that its plain text sits between
            // the backticks.
            return "MasterProperty Database at location `" + (string)(AbsolutePath)databaseFilePath + "` not found.";
        }
    }
}
