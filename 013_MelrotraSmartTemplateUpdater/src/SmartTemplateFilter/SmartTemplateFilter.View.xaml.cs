/*
 * Code-behind whose constructor only loads the filter view's XAML content.
 */
using System.Windows.Controls;

namespace Melrotra.SmartTemplateUpdater.SmartTemplateFilter
{
    public partial class SmartTemplateFilterView : UserControl
    {
        public SmartTemplateFilterView()
        {
            InitializeComponent();
        }
    }
}
