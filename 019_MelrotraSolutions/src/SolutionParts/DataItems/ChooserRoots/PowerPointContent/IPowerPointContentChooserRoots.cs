/*
 * Exposes the chooser roots that apply to PowerPoint content.
 */
using System.Collections.Generic;

namespace Melrotra.Solutions.SolutionParts.DataItems.ChooserRoots.PowerPointContent
{
    public interface IPowerPointContentChooserRoots
    {
        IEnumerable<ChooserRootDataItem> ChooserRoots { get; }
    }
}
