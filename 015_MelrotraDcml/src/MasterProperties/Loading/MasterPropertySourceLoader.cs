/*
 * Reads every row of the DataTables query in a master property database file into
 * MasterPropertyRecordSourceData objects. Load opens a connection through the injected
 * OleDbCommandWrapper and checks that the query exists. It then runs SELECT * against the query
 * and hands the reader to the static helpers. Each row becomes a list of column name/value pairs
 * plus a data id taken from its UID column. A missing query is logged as a warning and yields an
 * empty result instead of an exception.
 */
using System.Collections.Generic;
using System.Linq;
using Appccelerate.IO;
using Melrotra.Databases;
using Melrotra.Documents.MasterProperties;
using Melrotra.Logging;

namespace Melrotra.Dcml.MasterProperties.Loading
{
    public class MasterPropertySourceLoader
    {
        public const string DataIdColumnIdentifier = "UID";

        public const string MasterPropertySourceSelectionStatement = "SELECT * FROM DataTables;";
        public const string MasterPropertySourceQueryName = "DataTables";

        readonly OleDbCommandWrapper databaseCommandWrapper;
        readonly ILogger logger;

        public MasterPropertySourceLoader(OleDbCommandWrapper databaseCommandWrapper, ILogger logger)
        {
            this.databaseCommandWrapper = databaseCommandWrapper;
            this.logger = logger;
        }

        public virtual IEnumerable<MasterPropertyRecordSourceData> Load(AbsoluteFilePath absoluteMasterPropertySourceFilePath)
        {
            using (var connection = databaseCommandWrapper.CreateOpenedConnectionWith(absoluteMasterPropertySourceFilePath))
            {
                // The connection is still disposed on this early return, because the return leaves
                // the using block.
                if (!databaseCommandWrapper.QueryExists(connection, MasterPropertySourceQueryName))
                {
                    logger.LogMasterPropertyDatabaseQueryNotFound(MasterPropertySourceQueryName, absoluteMasterPropertySourceFilePath);
                    return Enumerable.Empty<MasterPropertyRecordSourceData>();
                }

                using (var dataReader = databaseCommandWrapper.ExecuteStatement(connection, MasterPropertySourceSelectionStatement))
                {
                    return GetMasterPropertyRecords(dataReader);
                }
            }
        }

        /// <summary>
        /// Rows are copied into a List eagerly. A lazy iterator here would only be enumerated after
        /// the using blocks in Load had disposed the reader and the connection.
        /// </summary>
        static IEnumerable<MasterPropertyRecordSourceData> GetMasterPropertyRecords(System.Data.IDataReader dataReader)
        {
            var masterPropertyRecordSourceDatas = new List<MasterPropertyRecordSourceData>();
            while (dataReader.Read())
            {
                MasterPropertyRecordSourceData masterPropertyRecordSourceData = ReadMasterPropertyRecord(dataReader);
                masterPropertyRecordSourceDatas.Add(masterPropertyRecordSourceData);
            }
            return masterPropertyRecordSourceDatas;
        }

        static MasterPropertyRecordSourceData ReadMasterPropertyRecord(System.Data.IDataReader dataReader)
        {
            List<NamedValue> row = ReadAllColumns(dataReader);
            return new MasterPropertyRecordSourceData(GetDataId(row), row);
        }

        static List<NamedValue> ReadAllColumns(System.Data.IDataReader dataReader)
        {
            var row = new List<NamedValue>();
            for (var counter = 0; counter < dataReader.FieldCount; counter++)
            {
                string columnName = dataReader.GetName(counter);
                // Database nulls become empty strings, so every column appears in the row even
                // when it holds no value; other values are turned into text with ToString.
                string columnValue = dataReader.IsDBNull(counter) ? string.Empty : dataReader.GetValue(counter).ToString();
                row.Add(new NamedValue(columnName, columnValue));
            }
            return row;
        }

        static string GetDataId(List<NamedValue> row)
        {
            // SingleOrDefault throws InvalidOperationException if a row has more than one column
            // named UID. With no such column, the id is an empty string. The name match is
            // case-sensitive.
            NamedValue dataIdColumn = row.SingleOrDefault(x => x.Name == DataIdColumnIdentifier);
            return dataIdColumn == null ? string.Empty : dataIdColumn.Value;
        }
    }
}
