using System.Collections.Generic;

namespace Melrotra.Solutions.SolutionParts.DataItems.Databases.MasterProperties
{
    /// <summary>
    ///   Database related data items for master properties.
    ///   The source definitions are read from the database data item named "DocumentProperty";
    ///   each definition's source must match the unique id of a database data item.
    /// </summary>
    public class MasterPropertyDatabaseDataItems : IMasterPropertyDatabaseDataItems
    {
        private readonly List<MasterPropertyDatabaseDataItem> masterPropertyDatabases =
            new List<MasterPropertyDatabaseDataItem>();

        #region IMasterPropertyDatabaseDataItems

        public IEnumerable<MasterPropertyDatabaseDataItem> MasterPropertyDatabases
        {
            get { return masterPropertyDatabases; }
        }

        public IList<MasterPropertyDatabaseDataItem> ModifiableMasterPropertyDatabases
        {
            get { return masterPropertyDatabases; }
        }

        #endregion
    }
}
