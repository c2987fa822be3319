/*
 * Exposes the save folder, server URL and request format as properties that read and write the
 * user settings directly. It keeps no state of its own and raises no change notifications, so
 * bindings see a new value only when they read it again.
 */
namespace Melrotra.EdcServer.TestClient.ServiceClient.Configuration
{
    public class ConfigurationModel : IConfigurationModel
    {
        readonly IUserSettings userSettings;

        public ConfigurationModel(IUserSettings userSettings)
        {
            this.userSettings = userSettings;
        }
        
        public string SaveFolderPath
        {
            get
            {
                return userSettings.SaveFolderPath;
            }
            set
            {
                userSettings.SaveFolderPath = value;
            }
        }

        public string ServerUrl
        {
            get { return userSettings.ServerUrl; }
            set { userSettings.ServerUrl = value; }
        }

        public string RequestFormat
        {
            get { return userSettings.RequestFormat; }
            set { userSettings.RequestFormat = value; }
        }
    }
}
