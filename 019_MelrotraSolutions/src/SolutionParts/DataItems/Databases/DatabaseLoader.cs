/*
 * Reads all rows of one table in a database file through the OleDb command wrapper and returns
 * them as DatabaseRecord objects. Load first fixes the id column name and builds the SELECT
 * statement. It then opens a connection, runs the statement and copies every row into name/value
 * pairs before the reader and connection are disposed.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Appccelerate.IO;
using Melrotra.Databases;

namespace Melrotra.Solutions.SolutionParts.DataItems.Databases
{
    public class DatabaseLoader : IDatabaseLoader
    {
        private const string DatabaseSelectionSyntax = "SELECT * FROM {0} {1};";

        private const string DefaultDataIdColumnIdentifier = "UID";
        private const string DefaultTargetTableName = "Data";

        private readonly OleDbCommandWrapper databaseCommandWrapper;
        /// <summary>
        /// Set at the start of every Load and read by GetDataId while rows are copied, so it holds
        /// the identifier of the latest Load on this instance.
        /// </summary>
        private string dataIdColumnIdentifier;

        public DatabaseLoader(OleDbCommandWrapper databaseCommandWrapper)
        {
            this.databaseCommandWrapper = databaseCommandWrapper;
        }

        #region Implementation of IDatabaseLoader

        public IEnumerable<DatabaseRecord> Load(
            AbsoluteFilePath databaseFilePath,
            string tableName = "",
            string dataIdIdentifier = "",
            string conditionalStatement = "")
        {
            dataIdColumnIdentifier = GetDataIdColumnIdentifier(dataIdIdentifier);
            string fullSelectionStatement = GetSelectionStatement(tableName, conditionalStatement);

            using (IDbConnection databaseConnection = databaseCommandWrapper.CreateOpenedConnectionWith(databaseFilePath))
            {
                using (
                    IDataReader dataReader = databaseCommandWrapper.ExecuteStatement(
                        databaseConnection, fullSelectionStatement))
                {
                    // GetDatabaseRecords reads the reader to its end into a List, so the rows
                    // exist before the using blocks dispose the reader and the connection.
                    return GetDatabaseRecords(dataReader);
                }
            }
        }

        #endregion

        #region Implementation

        public static string GetDataIdColumnIdentifier(string dataIdIdentifier = "")
        {
            // A blank identifier becomes UID.
            return !string.IsNullOrWhiteSpace(dataIdIdentifier)
                       ? dataIdIdentifier
                       : DefaultDataIdColumnIdentifier;
        }

        public static string GetSelectionStatement(string tableName = "", string conditionalStatement = "")
        {
            // A blank table name becomes Data, and the condition is inserted verbatim after it.
            // For example, ("", "WHERE A=1") gives SELECT * FROM Data WHERE A=1; and with no
            // condition the result is SELECT * FROM Data ;
            string selectionTargetName = !string.IsNullOrWhiteSpace(tableName) ? tableName : DefaultTargetTableName;
            return string.Format(DatabaseSelectionSyntax, selectionTargetName, conditionalStatement);
        }

        private IEnumerable<DatabaseRecord> GetDatabaseRecords(IDataReader dataReader)
        {
            var dbRecords = new List<DatabaseRecord>();

            while (dataReader.Read())
            {
                DatabaseRecord dbRecord = ReadDatabaseRecord(dataReader);
                dbRecords.Add(dbRecord);
            }

            return dbRecords;
        }

        private DatabaseRecord ReadDatabaseRecord(IDataReader dataReader)
        {
            List<NamedValue> allRowColumns = ReadAllColumns(dataReader);
            string dataId = GetDataId(allRowColumns);
            return new DatabaseRecord(dataId, allRowColumns);
        }

        private List<NamedValue> ReadAllColumns(IDataReader dataReader)
        {
            var databaseRow = new List<NamedValue>();
            for (int i = 0; i < dataReader.FieldCount; i++)
            {
                string name = dataReader.GetName(i);
                // Database nulls become empty strings and every other value is stored through
                // ToString, so all fields are strings.
                string value = dataReader.IsDBNull(i) ? string.Empty : dataReader.GetValue(i).ToString();

                databaseRow.Add(new NamedValue(name, value));
            }

            return databaseRow;
        }

        private string GetDataId(List<NamedValue> row)
        {
            // Column names are compared with ordinal, case-sensitive equality. A row without that
            // column gets an empty DataId, and two columns with that name make SingleOrDefault
            // throw.
            NamedValue dataIdColumn = row.SingleOrDefault(x => x.Name == this.dataIdColumnIdentifier);
            return dataIdColumn != null ? dataIdColumn.Value : string.Empty;
        }

        #endregion
    }

    /// <summary>
    /// One row: DataId holds the id column's value or an empty string, and Fields holds every
    /// column in reader order.
    /// </summary>
    public class DatabaseRecord
    {
        public DatabaseRecord(string dataId, IEnumerable<NamedValue> fields)
        {
            DataId = dataId;
            Fields = fields;
        }

        public string DataId { get; private set; }

        public IEnumerable<NamedValue> Fields { get; private set; }
    }
}
