/*
 * Opens a connection to the solution database file through the command wrapper, runs the selection
 * statement that DatabaseLoader builds from the query name and condition, and loads the rows into
 * a new data set as one table named after the query.
 */
using System.Data;
using Appccelerate.IO;
using Melrotra.Databases;
using Melrotra.Solutions.SolutionParts.DataItems.Databases;

namespace Melrotra.Dcml.InstructionPreprocessing.DcmlFunctions.DataFunctions.AdoData
{
    /// <summary>
    /// Reads a table or stored query of a solution database into a data set (one table named after the query).
    /// </summary>
    public class AdoDataHelper
    {
        private readonly OleDbCommandWrapper databaseCommandWrapper;

        public AdoDataHelper(OleDbCommandWrapper databaseCommandWrapper)
        {
            this.databaseCommandWrapper = databaseCommandWrapper;
        }

        public virtual DataSet GetData(AbsoluteFilePath databaseFilePath, string queryName, string conditionalStatement)
        {
            var dataSet = new DataSet();
            using (var connection = this.databaseCommandWrapper.CreateOpenedConnectionWith(databaseFilePath))
            using (var reader = this.databaseCommandWrapper.ExecuteStatement(connection, DatabaseLoader.GetSelectionStatement(queryName, conditionalStatement)))
            {
                // Load reads the reader to its end inside both using blocks, so the rows are in
                // memory before the reader and then the connection are disposed.
                dataSet.Load(reader, LoadOption.OverwriteChanges, queryName);
            }

            return dataSet;
        }
    }
}
