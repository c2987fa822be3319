/*
 * Code-behind for the configuration control. The constructor loads its XAML, and SampleData
 * returns a view model whose configuration is replaced by a ConfigurationModel built with null
 * settings, a fixed folder, a localhost URL and the json format.
 */
using System.Windows.Controls;

namespace Melrotra.EdcServer.TestClient.ServiceClient.Configuration
{
    public partial class ConfigureTestClientView : UserControl
    {
        public ConfigureTestClientView()
        {
            InitializeComponent();
        }

        public static ConfigureTestClientViewModel SampleData
        {
            get
            {
                var model = new ConfigureTestClientViewModel(null);
                model.Configuration = new ConfigurationModel(null)
                {
                    SaveFolderPath = @"C:\temp",
                    ServerUrl = "http://localhost",
                    RequestFormat = "json"
                };
                return model;
            }
        }
    }
}
