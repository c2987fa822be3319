/*
 * Exposes the solution's master-property database data items.
 */
using System.Collections.Generic;

namespace Melrotra.Solutions.SolutionParts.DataItems.Databases.MasterProperties
{
    public interface IMasterPropertyDatabaseDataItems
    {
        IEnumerable<MasterPropertyDatabaseDataItem> MasterPropertyDatabases { get; }
    }
}
