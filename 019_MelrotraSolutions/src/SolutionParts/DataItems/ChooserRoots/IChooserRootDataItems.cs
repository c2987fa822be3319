/*
 * Exposes the chooser root data items as an enumerable sequence.
 */
using System.Collections.Generic;

namespace Melrotra.Solutions.SolutionParts.DataItems.ChooserRoots
{
    public interface IChooserRootDataItems
    {
        IEnumerable<ChooserRootDataItem> ChooserRoots { get; }
    }
}
