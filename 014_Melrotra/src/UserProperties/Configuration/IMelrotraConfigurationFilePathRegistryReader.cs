/*
 * Declares a reader that locates the configuration file, returning a FindFileResult.
 */
using Melrotra.IO;

namespace Melrotra.UserProperties.Configuration
{
    public interface IMelrotraConfigurationFilePathRegistryReader
    {
        FindFileResult GetMelrotraConfigurationFilePath();
    }
}
