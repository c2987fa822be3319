/*
 * Code-behind for the message panel view; it only loads its XAML.
 */
namespace Melrotra.DcmlFormulaResolver.Messages
{
    using System.Windows.Controls;

    public partial class MessageView : UserControl
    {
        public MessageView()
        {
            this.InitializeComponent();
        }
    }
}
