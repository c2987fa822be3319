/*
 * Decides which runtime solution file to use. Locate loads user properties through a path resolver
 * built from the environment folder and a new CustomShortcuts instance. If they load, it picks the
 * primary or alternative location from those properties; otherwise it falls back to the configured
 * solution location. Each result carries a marker string: 1 for the primary or configured path, 2
 * for the alternative.
 */
using Melrotra.IO;
using Melrotra.IO.PathResolving;
using Melrotra.IO.PathResolving.Resolving;
using Melrotra.RuntimeSolutionLoading;
using Melrotra.UserProperties;
using Melrotra.UserProperties.Configuration;
using Melrotra.UserProperties.Loading;

namespace Melrotra.Dcml.Solutions.Loading
{
    public class RuntimeSolutionLocator:IRuntimeSolutionLocator
    {
        private readonly IUserPropertiesLoaderFactory userPropertiesLoaderFactory;
        private readonly IMelrotraConfigurationFilePathRegistryReader melrotraConfigurationFilePathRegistryReader;
        private readonly IPathResolverFactory pathResolverFactory;
        private readonly IEnvironmentFolder environmentFolder;
        private readonly ISolutionLocationConfiguration solutionLocator;
        private readonly IFileSystem fileSystem;

        public RuntimeSolutionLocator(IUserPropertiesLoaderFactory userPropertiesLoaderFactory, 
                                      IMelrotraConfigurationFilePathRegistryReader melrotraConfigurationFilePathRegistryReader, 
                                      IPathResolverFactory pathResolverFactory, 
                                      IEnvironmentFolder environmentFolder, 
                                      ISolutionLocationConfiguration solutionLocator, 
                                      IFileSystem fileSystem)
        {
            this.userPropertiesLoaderFactory = userPropertiesLoaderFactory;
            this.melrotraConfigurationFilePathRegistryReader = melrotraConfigurationFilePathRegistryReader;
            this.pathResolverFactory = pathResolverFactory;
            this.environmentFolder = environmentFolder;
            this.solutionLocator = solutionLocator;
            this.fileSystem = fileSystem;
        }
    
        public FindRuntimeSolutionResult Locate(bool isForcedToUsePrimaryPath = false)
        {
            var userPropertiesLoadResult = LoadUserProperties();

            if (userPropertiesLoadResult.Loaded)
            {
                var userProperties = userPropertiesLoadResult.Value;

                // The primary location is chosen when forced, or when AlwaysUseAlternativeLocation
                // is false and the primary file exists; in every other case the alternative is
                // used. E.g. flag false, file missing, not forced gives the alternative with 2,
                // while forcing gives the primary even when its file is missing.
                return !((!userProperties.AlwaysUseAlternativeLocation && fileSystem.FileExists(userProperties.PrimaryLocation))
                         || isForcedToUsePrimaryPath)
                           ? FindRuntimeSolutionResult.CreateFoundRuntimeSolution(userProperties.AlternativeLocation, "2")
                           : FindRuntimeSolutionResult.CreateFoundRuntimeSolution(userProperties.PrimaryLocation, "1");
            }

            // When no user properties load, isForcedToUsePrimaryPath has no effect, and the
            // configured path is returned with 1 without checking that the file exists.
            return FindRuntimeSolutionResult.CreateFoundRuntimeSolution(
                solutionLocator.GetSolutionLocation().ResolvedPath.AsAbsoluteFilePath, 
                "1");
        }

        /// <summary>
        /// A new path resolver and loader are created and Load is called on every call, so each
        /// Locate loads the user properties again.
        /// </summary>
        public LoadResult<IUserProperties> LoadUserProperties()
        {
            var pathResolver = pathResolverFactory.Create(
                environmentFolder,
                new CustomShortcuts()
            );

            return userPropertiesLoaderFactory.Create(pathResolver, melrotraConfigurationFilePathRegistryReader).Load();
        }

    }
}
