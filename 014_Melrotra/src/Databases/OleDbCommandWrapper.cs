using System;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Linq;
using Appccelerate.IO;

namespace Melrotra.Databases
{
    /// <summary>
    /// Opens the solution's Access databases and runs statements on them. The ADO.NET provider and the
    /// connection-string format (with the file path as {0}) come from the app settings
    /// <c>Databases.ProviderName</c> and <c>Databases.ConnectionStringFormat</c>; without them the
    /// Access OLE DB provider is used.
    /// </summary>
    public class OleDbCommandWrapper
    {
        public const string ProviderNameSetting = "Databases.ProviderName";
        public const string ConnectionStringFormatSetting = "Databases.ConnectionStringFormat";
        public const string DefaultProviderName = "System.Data.OleDb";
        public const string DefaultConnectionStringFormat = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source={0};Mode=Read;";

        public virtual IDbConnection CreateOpenedConnectionWith(AbsoluteFilePath databaseFilePath)
        {
            var factory = DbProviderFactories.GetFactory(ConfigurationManager.AppSettings[ProviderNameSetting] ?? DefaultProviderName);
            var connection = factory.CreateConnection();
            connection.ConnectionString = string.Format(CultureInfo.InvariantCulture, ConfigurationManager.AppSettings[ConnectionStringFormatSetting] ?? DefaultConnectionStringFormat, (string)databaseFilePath);
            connection.Open();
            return connection;
        }

        public virtual IDataReader ExecuteStatement(IDbConnection connection, string statement)
        {
            using (var command = connection.CreateCommand())
            {
                command.CommandText = statement;
                return command.ExecuteReader();
            }
        }

        /// <summary>
        /// Tells whether the database holds a stored query (a view) of the given name.
        /// </summary>
        public virtual bool QueryExists(IDbConnection connection, string queryName)
        {
            return ((DbConnection)connection).GetSchema("Views").Rows.Cast<DataRow>()
                .Any(row => string.Equals(row["TABLE_NAME"] as string, queryName, StringComparison.OrdinalIgnoreCase));
        }
    }
}
