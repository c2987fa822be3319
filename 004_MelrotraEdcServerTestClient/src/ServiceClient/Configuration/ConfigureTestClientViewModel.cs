/*
 * Wraps one configuration model, backed by the given user settings, for binding; Configuration can
 * be replaced, but the replacement raises no change notification.
 */
using Caliburn.Micro;

namespace Melrotra.EdcServer.TestClient.ServiceClient.Configuration
{
    public class ConfigureTestClientViewModel : PropertyChangedBase, IConfigureTestClientViewModel
    {
        public ConfigureTestClientViewModel(IUserSettings userSettings)
        {
            Configuration = new ConfigurationModel(userSettings);
        }

        public IConfigurationModel Configuration { get; set; }
    }
}
