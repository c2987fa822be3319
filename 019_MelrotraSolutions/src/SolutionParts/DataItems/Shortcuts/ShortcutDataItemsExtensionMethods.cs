/*
 * Converts parsed shortcut data items into the CustomShortcuts collection that the parsers pass to
 * the path resolver factory.
 */
using Melrotra.IO.PathResolving;
namespace Melrotra.Solutions.SolutionParts.DataItems.Shortcuts
{
    public static class ShortcutDataItemsExtensionMethods
    {
        /// <summary>
        /// Keeps the enumeration order of Shortcuts, and yields an empty collection when there are
        /// no shortcuts.
        /// </summary>
        public static CustomShortcuts ToCustomShortcuts(this IShortcutDataItems shortcutDataItems)
        {
            var customShortcuts = new CustomShortcuts();

            foreach (var dataItem in shortcutDataItems.Shortcuts)
            {
                customShortcuts.Add(new CustomShortcut(dataItem.Id, dataItem.ShortcutPath));
            }

            return customShortcuts;
        }
    }
}
