/*
 * Declares solution properties (the default document language and profile UID), a loader that
 * wraps them in a LoadResult, and a factory that builds that loader from a user-properties loader
 * and a path resolver.
 */
using Melrotra.IO;
using Melrotra.IO.PathResolving.Resolving;
using Melrotra.Languages;
using Melrotra.UserProperties.Loading;

namespace Melrotra.SolutionProperties
{
    public interface ISolutionProperties
    {
        Language DefaultDocumentLanguage { get; }

        string DefaultProfileUID { get; }
    }

    public interface ISolutionPropertiesLoader
    {
        LoadResult<ISolutionProperties> Load();
    }

    public interface ISolutionPropertiesLoaderFactory
    {
        ISolutionPropertiesLoader Create(IUserPropertiesLoader userPropertiesLoader, IPathResolver pathResolver);
    }
}
