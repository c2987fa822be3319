/*
 * Code-behind for the clean-up user control; the constructor only loads its XAML.
 */
using System.Windows.Controls;

namespace Melrotra.EdcServer.TestClient.ServiceClient.CleanUp
{
    public partial class CleanUpView : UserControl
    {
        public CleanUpView()
        {
            InitializeComponent();
        }
    }
}
