/*
 * Builds and logs, as a warning, the message for a master property database whose expected query
 * is missing; MasterPropertySourceLoader.Load uses it before returning an empty result.
 */
using System.Globalization;
using System.Linq;
using Appccelerate.IO;
using Melrotra.Databases;
using Melrotra.Documents.MasterProperties;
using Melrotra.Logging;

namespace Melrotra.Dcml.MasterProperties.Loading
{
    public static class MasterPropertySourceLogExtensionMethods
    {
        public static void LogMasterPropertyDatabaseQueryNotFound(this ILogger logger, string queryName, AbsoluteFilePath databaseFilePath)
        {
            logger.Warn(FormatMasterPropertyDatabaseQueryNotFound(queryName, databaseFilePath));
        }

        public static string FormatMasterPropertyDatabaseQueryNotFound(string queryName, AbsoluteFilePath databaseFilePath)
        {
            // Invariant culture keeps the message independent of the machine's locale, while the
            // path is inserted through its own string formatting.
            return string.Format(
                CultureInfo.InvariantCulture,
                "Could not load master properties from file `{0}`. The query `{1}` does not exists.",
                databaseFilePath,
                queryName);
        }
    }
}
