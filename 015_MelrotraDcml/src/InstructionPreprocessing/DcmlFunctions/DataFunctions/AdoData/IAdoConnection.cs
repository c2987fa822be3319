/*
 * Runs a select query through a named provider and connection string, returning a DataSet.
 */
using System.Data;

namespace Melrotra.Dcml.InstructionPreprocessing.DcmlFunctions.DataFunctions.AdoData
{
    public interface IAdoConnection
    {
        DataSet Execute(string provider, string connectionString, string selectQuery);
    }
}
