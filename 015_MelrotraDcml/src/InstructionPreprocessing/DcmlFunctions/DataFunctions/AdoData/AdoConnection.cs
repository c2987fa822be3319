/*
 * Runs a query through a registered ADO.NET provider and returns the results as a DataSet. The
 * provider factory is kept in a field, so ExecuteQuery must run after OpenConnection has set it.
 * The connection is never opened explicitly.
 */
using System.Data;
using System.Data.Common;

namespace Melrotra.Dcml.InstructionPreprocessing.DcmlFunctions.DataFunctions.AdoData
{
    public class AdoConnection : IAdoConnection
    {
        private DbProviderFactory providerFactory;

        public DataSet Execute(string provider, string connectionString, string query)
        {
            using (var connection = OpenConnection(provider, connectionString))
            {
                return ExecuteQuery(query, connection);
            }
        }

        private DbConnection OpenConnection(string provider, string connectionString)
        {
            providerFactory = DbProviderFactories.GetFactory(provider);
            DbConnection connection = providerFactory.CreateConnection();
            connection.ConnectionString = connectionString;
            return connection;
        }

        private DataSet ExecuteQuery(string selectQuery, DbConnection connection)
        {
            DbCommand command = providerFactory.CreateCommand();
            command.CommandText = selectQuery;
            command.Connection = connection;
            var dataSet = new DataSet();
            var adapter = providerFactory.CreateDataAdapter();
            adapter.SelectCommand = command;
            // Fill opens the closed connection itself and closes it again when done.
            adapter.Fill(dataSet);
            return dataSet;
        }
    }
}
