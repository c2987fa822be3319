/*
 * Declares a loader that returns user properties wrapped in a LoadResult, and a factory that
 * builds it from a path resolver and a configuration-path reader.
 */
using Melrotra.IO;
using Melrotra.IO.PathResolving.Resolving;
using Melrotra.UserProperties.Configuration;

namespace Melrotra.UserProperties.Loading
{
    public interface IUserPropertiesLoader
    {
        LoadResult<IUserProperties> Load();
    }

    public interface IUserPropertiesLoaderFactory
    {
        IUserPropertiesLoader Create(IPathResolver pathResolver, IMelrotraConfigurationFilePathRegistryReader melrotraConfigurationFilePathRegistryReader);
    }
}
