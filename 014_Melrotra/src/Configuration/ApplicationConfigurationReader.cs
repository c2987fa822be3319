using System.Configuration;

namespace Melrotra.Configuration
{
    /// <summary>
    /// Reads the app settings of the program's configuration file.
    /// </summary>
    public class ApplicationConfigurationReader : IApplicationConfigurationReader
    {
        public string ReadApplicationSetting(string key)
        {
            return ConfigurationManager.AppSettings[key];
        }
    }
}
