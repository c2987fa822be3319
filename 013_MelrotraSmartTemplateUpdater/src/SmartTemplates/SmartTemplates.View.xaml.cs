/*
 * Code-behind whose constructor only loads the templates view's XAML content.
 */
using System.Windows.Controls;

namespace Melrotra.SmartTemplateUpdater.SmartTemplates
{
    public partial class SmartTemplatesView : UserControl
    {
        public SmartTemplatesView()
        {
            InitializeComponent();
        }
    }
}
