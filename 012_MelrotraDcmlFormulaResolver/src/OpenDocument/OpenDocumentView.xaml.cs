/*
 * Code-behind for the file panel view; it only loads its XAML.
 */
namespace Melrotra.DcmlFormulaResolver.OpenDocument
{
    using System.Windows.Controls;

    public partial class OpenDocumentView : UserControl
    {
        public OpenDocumentView()
        {
            this.InitializeComponent();
        }
    }
}
