/*
 * Database data items; SolutionLoaderModule binds this interface to the container's property
 * during loading.
 */
using System.Collections.Generic;

namespace Melrotra.Solutions.SolutionParts.DataItems.Databases
{
    public interface IDatabaseDataItems
    {
        IEnumerable<DatabaseDataItem> Databases { get; }
    }
}
