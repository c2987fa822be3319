/*
 * Code-behind for the service client view; it only loads the layout defined in XAML.
 */
namespace Melrotra.EdcServer.TestClient.ServiceClient
{
    using System.Windows.Controls;

    public partial class ServiceClientView : UserControl
    {
        public ServiceClientView()
        {
            InitializeComponent();
        }
    }
}
