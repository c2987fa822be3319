/*
 * Keeps parsed database data items in one list, exposed as read-only Databases and as
 * ModifiableDatabases for the parser to fill. Both return the same instance.
 */
using System.Collections.Generic;

namespace Melrotra.Solutions.SolutionParts.DataItems.Databases
{
    public class DatabaseDataItems : IDatabaseDataItems
    {
        private readonly List<DatabaseDataItem> databases = new List<DatabaseDataItem>();

        #region IDatabaseDataItems

        public IEnumerable<DatabaseDataItem> Databases
        {
            get { return databases; }
        }

        public IList<DatabaseDataItem> ModifiableDatabases
        {
            get { return databases; }
        }

        #endregion
    }
}
