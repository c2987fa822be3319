/*
 * Loads database records from a file. The table, id column and condition parameters default to
 * empty strings.
 */
using Appccelerate.IO;
using System.Collections.Generic;

namespace Melrotra.Solutions.SolutionParts.DataItems.Databases
{
    public interface IDatabaseLoader
    {
        IEnumerable<DatabaseRecord> Load(AbsoluteFilePath masterPropertySourceDefinitionPath, string tableName = "", string dataIdColumnIdentifier = "", string conditionalStatement = "");
    }
}
