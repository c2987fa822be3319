/*
 * Solution root data items exposed as a read-only collection that can be resolved from the
 * container.
 */
using System.Collections.Generic;

namespace Melrotra.Solutions.SolutionParts.DataItems.SolutionRoots
{
    public interface ISolutionRootDataItems
    {
        IReadOnlyCollection<SolutionRootDataItem> SolutionRoots { get; }
    }
}
