/*
 * WPF application object; its constructor loads the markup declared in XAML.
 */
using System.Windows;

namespace Melrotra.EdcServer.TestClient
{
    public partial class App : Application
    {
        public App()
        {
            InitializeComponent();
        }
    }
}
