/*
 * Code-behind for the result panel view; it only loads its XAML.
 */
namespace Melrotra.DcmlFormulaResolver.Result
{
    using System.Windows.Controls;

    public partial class ResultView : UserControl
    {
        public ResultView()
        {
            this.InitializeComponent();
        }
    }
}
