using System.Windows;

namespace Melrotra.SmartTemplateUpdater
{
    public partial class ShellView : Window
    {
    }
}
