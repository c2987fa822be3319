/*
 * Collects shortcut data items in one list, seen read-only through Shortcuts and writable through
 * ModifiableShortcuts; both share that list.
 */
using System.Collections.Generic;
namespace Melrotra.Solutions.SolutionParts.DataItems.Shortcuts
{
    public class ShortcutDataItems : IShortcutDataItems
    {
        private readonly List<ShortcutDataItem> shortcuts = new List<ShortcutDataItem>();
        
        
        public IEnumerable<ShortcutDataItem> Shortcuts => shortcuts;

        
        public IList<ShortcutDataItem> ModifiableShortcuts => shortcuts;
    }
}
