/*
 * Computes how deeply a TreeViewItem is nested by walking up the visual tree and counting the
 * TreeViewItem ancestors it passes.
 */
using System.Windows.Controls;
using System.Windows.Media;

namespace Melrotra.Dcml.TemplateChooser.TreeListViewControl
{
    public static class TreeViewItemExtensions
    {
        public static int GetDepth(this TreeViewItem item)
        {
            TreeViewItem parent;
            // Recurses once per ancestor item: a top-level item has no item parent and returns 0,
            // and its child returns 1.
            while((parent = GetParent(item)) != null)
            {
                return GetDepth(parent) + 1;
            }
            return 0;
        }

        private static TreeViewItem GetParent(TreeViewItem item)
        {
            var parent = VisualTreeHelper.GetParent(item);
            // Skips the visual elements that lie between items. Reaching a TreeView yields null
            // through the cast, which ends the count.
            while(parent != null && !(parent is TreeViewItem || parent is TreeView))
            {
                parent = VisualTreeHelper.GetParent(parent);
            }
            return parent as TreeViewItem;
        }
    }
}
