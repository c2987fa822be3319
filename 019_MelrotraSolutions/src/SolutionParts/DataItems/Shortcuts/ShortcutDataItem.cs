/*
 * Holds one shortcut's id and its path; the constructor converts the ShortcutPath to a plain
 * string for storage.
 */
using Appccelerate.IO;
namespace Melrotra.Solutions.SolutionParts.DataItems.Shortcuts
{
    public class ShortcutDataItem
    {
        public ShortcutDataItem(string id, ShortcutPath shortcutPath)
        {
            ShortcutPath = (string)shortcutPath;
            Id = id;
        }
        
        
        public string Id { get; private set; }


        public string ShortcutPath { get; private set; }
    }
}
