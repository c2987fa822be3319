/*
 * Contract for reading one application setting by its key string.
 */
namespace Melrotra.Configuration
{
    public interface IApplicationConfigurationReader
    {
        string ReadApplicationSetting(string key);
    }
}
