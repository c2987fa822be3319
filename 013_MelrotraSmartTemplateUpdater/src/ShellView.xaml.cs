/*
 * Hands drag-and-drop events on the window to the ShellViewModel set as DataContext.
 */
using System.Windows;

namespace Melrotra.SmartTemplateUpdater
{
    public partial class ShellView : Window
    {
        private void OnDrop(object sender, DragEventArgs e) => ((ShellViewModel)DataContext).HandleDrop(e);
    }
}
