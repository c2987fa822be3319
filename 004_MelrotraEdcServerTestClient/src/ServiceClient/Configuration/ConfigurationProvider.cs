/*
 * Gives read-only access to the current configuration by going through the configuration view
 * model on every read, so edits made there apply to the next read.
 */
namespace Melrotra.EdcServer.TestClient.ServiceClient.Configuration
{
    public class ConfigurationProvider : IConfigurationProvider
    {
        readonly IConfigureTestClientViewModel configureTestClientViewModel;

        public ConfigurationProvider(IConfigureTestClientViewModel configureTestClientViewModel)
        {
            this.configureTestClientViewModel = configureTestClientViewModel;
        }

        public string ServerUrl
        {
            get { return GetServerUrl(); }
        }

        public string SaveFolderPath
        {
            get
            {
                return configureTestClientViewModel.Configuration.SaveFolderPath;
            }
        }

        public string RequestFormat
        {
            get { return configureTestClientViewModel.Configuration.RequestFormat; }
        }

        private string GetServerUrl()
        {
            if (configureTestClientViewModel.Configuration.ServerUrl.EndsWith("/"))
            {
                return configureTestClientViewModel.Configuration.ServerUrl;
            }
            return configureTestClientViewModel.Configuration.ServerUrl + "/";
        }
    }
}
