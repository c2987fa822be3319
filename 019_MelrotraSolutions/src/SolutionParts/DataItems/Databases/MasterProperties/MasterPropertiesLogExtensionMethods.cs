/*
 * Writes two warnings for master property parsing: one for a missing definition data item and one
 * for a source UId with no matching database item. The public Format methods return the same text;
 * for example, uid X gives: Database data item with uid = `X` not found.
 */
using Melrotra.Logging;

namespace Melrotra.Solutions.SolutionParts.DataItems.Databases.MasterProperties
{
    public static class MasterPropertiesLogExtensionMethods
    {
        public static void LogDataItemForMasterPropertySourceDefinitionNotFound(this ILogger logger)
        {
            logger.Warn(FormatDataItemForMasterPropertySourceDefinitionNotFound());
        }

        public static string FormatDataItemForMasterPropertySourceDefinitionNotFound()
        {
            return "Data item for Master property source definition not found.";
        }

        public static void LogDatabaseDataItemNotFound(this ILogger logger, string dataItemUId)
        {
            logger.Warn(FormatDatabaseDataItemNotFound(dataItemUId));
        }

        public static string FormatDatabaseDataItemNotFound(string dataItemUId)
        {
            return "Database data item with uid = `" + dataItemUId + "` not found.";
        }
    }
}
