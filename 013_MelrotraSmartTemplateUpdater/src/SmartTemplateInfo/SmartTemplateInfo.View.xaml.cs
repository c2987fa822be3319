/*
 * Code-behind whose constructor only loads the info view's XAML content.
 */
using System.Windows.Controls;

namespace Melrotra.SmartTemplateUpdater.SmartTemplateInfo
{
    public partial class SmartTemplateInfoView : UserControl
    {
        public SmartTemplateInfoView()
        {
            InitializeComponent();
        }
    }
}
