/*
 * Shortcut data items; the branding parser turns these into custom shortcuts for path resolution.
 */
using System.Collections.Generic;

namespace Melrotra.Solutions.SolutionParts.DataItems.Shortcuts
{
    public interface IShortcutDataItems
    {
        IEnumerable<ShortcutDataItem> Shortcuts { get; }
    }
}
