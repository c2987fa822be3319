/*
 * Reads the configuration file path from a fixed machine-wide registry value. It reports the path
 * as found, or as not found when the key or value is absent, since GetValue returns the given null
 * default in both cases.
 */
using Appccelerate.IO;
using Microsoft.Win32;
using Melrotra.IO;

namespace Melrotra.UserProperties.Configuration
{
    public class MelrotraConfigurationFilePathRegistryReader : IMelrotraConfigurationFilePathRegistryReader
    {
        public FindFileResult GetMelrotraConfigurationFilePath()
        {
            var configFilePathRegistryEntry = Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\melrotra", "ConfigFilePath", null);
            if (configFilePathRegistryEntry == null)
            {
                return FindFileResult.CreateNotFound();
            }

            // The stored value is turned into text and cast to a path as it stands, and
            // UserPropertiesLoader later checks whether that file exists.
            var melrotraConfigurationFilePath = (AbsoluteFilePath)configFilePathRegistryEntry.ToString();

            return FindFileResult.CreateFound(melrotraConfigurationFilePath);
        }
    }
}
