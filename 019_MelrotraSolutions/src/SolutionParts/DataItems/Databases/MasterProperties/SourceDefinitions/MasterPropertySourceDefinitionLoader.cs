/*
 * Reads master property source definitions from the Data table of a database file, skipping rows
 * whose OneClick column equals -1. Each row's IDName, Source and UId are read by position, and the
 * source is reduced to the text after its last dot. All rows are copied into a list before the
 * reader and connection are disposed.
 */
using System.Collections.Generic;
using System.Data;
using Appccelerate.IO;
using Melrotra.Databases;

namespace Melrotra.Solutions.SolutionParts.DataItems.Databases.MasterProperties.SourceDefinitions
{
    public class MasterPropertySourceDefinitionLoader : IMasterPropertySourceDefinitionLoader
    {
        /// <summary>
        /// These three indexes follow the column order of the SELECT below, so reordering the
        /// columns there requires changing them too.
        /// </summary>
        public const int IndexOfIDName = 0;
        public const int IndexOfSource = 1;
        public const int IndexOfUId = 2;
        public const string MasterPropertyDefinitionSelectionStatement = @"SELECT IDName, Source, UId FROM Data WHERE OneClick <> ""-1"";";

        private readonly OleDbCommandWrapper databaseCommandWrapper;

        public MasterPropertySourceDefinitionLoader(OleDbCommandWrapper databaseCommandWrapper)
        {
            this.databaseCommandWrapper = databaseCommandWrapper;
        }

        #region Implementation of IMasterPropertySourceDefinitionLoader

        public IEnumerable<MasterPropertySourceDefinition> Load(AbsoluteFilePath masterPropertySourceDefinitionPath)
        {
            using (IDbConnection databaseConnection = databaseCommandWrapper.CreateOpenedConnectionWith(masterPropertySourceDefinitionPath))
            {
                using (
                    IDataReader dataReader = databaseCommandWrapper.ExecuteStatement(
                        databaseConnection,
                        MasterPropertyDefinitionSelectionStatement))
                {
                    // The list is filled completely here, while the reader is still open.
                    return GetMasterPropertySourceDefinitions(dataReader);
                }
            }
        }

        #endregion

        #region Implementation

        private static string ExtractEssentialSourceData(string masterPropertySourceRaw)
        {
            // get database source id
            // e.g. DocProp.ADDRESSEN -> ADDRESSEN

            int dotIndex = masterPropertySourceRaw.LastIndexOf(".", System.StringComparison.InvariantCulture);
            // Worked cases: A.B.C has its last dot at index 3 and gives C; a value without a dot
            // stays as it is; a trailing dot, as in X., gives an empty string.
            return dotIndex >= 0 ? masterPropertySourceRaw.Substring(dotIndex + 1) : masterPropertySourceRaw;
        }

        private static IEnumerable<MasterPropertySourceDefinition> GetMasterPropertySourceDefinitions(IDataReader dataReader)
        {
            var masterPropertySourceDefinitions = new List<MasterPropertySourceDefinition>();
            while (dataReader.Read())
            {
                // The values are taken in the order the query lists them, each read as a string.
                string masterPropertyName = dataReader.GetString(IndexOfIDName);
                string masterPropertySourceRaw = dataReader.GetString(IndexOfSource);
                string uid = dataReader.GetString(IndexOfUId);

                string masterPropertySource = ExtractEssentialSourceData(masterPropertySourceRaw);

                var masterPropertySourceDefinition = new MasterPropertySourceDefinition(masterPropertyName, masterPropertySource, uid);
                masterPropertySourceDefinitions.Add(masterPropertySourceDefinition);
            }

            return masterPropertySourceDefinitions;
        }

        #endregion
    }
}
