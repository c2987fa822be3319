/*
 * Locates the primary solution by reading the PrimarySolutionFilePath application setting and
 * resolving it against the environment folder with no custom shortcuts. Each call reads the
 * setting again and builds a new path resolver, so nothing is cached here.
 */
using System.Configuration;
using Appccelerate.IO;
using Melrotra.Configuration;
using Melrotra.IO.PathResolving;
using Melrotra.IO.PathResolving.Resolving;

namespace Melrotra.Dcml.Solutions
{
    public class PrimarySolutionFilePathConfiguration : ISolutionLocationConfiguration
    {
        public const string SolutionLocationConfigurationMissingExceptionMessage = "Entry for solution location is missing in the application configuration";
        private const string PrimarySolutionFilePathKey = "PrimarySolutionFilePath";

        private readonly IApplicationConfigurationReader applicationConfigurationReader;
        private readonly IPathResolverFactory pathResolverFactory;
        private readonly IEnvironmentFolder environmentFolder;

        public PrimarySolutionFilePathConfiguration(IApplicationConfigurationReader applicationConfigurationReader, IPathResolverFactory pathResolverFactory, IEnvironmentFolder environmentFolder)
        {
            this.applicationConfigurationReader = applicationConfigurationReader;
            this.pathResolverFactory = pathResolverFactory;
            this.environmentFolder = environmentFolder;
        }

        public ResolvePathResult GetSolutionLocation()
        {
            var solutionLocationConfiguration = applicationConfigurationReader.ReadApplicationSetting(PrimarySolutionFilePathKey);
            // Only a missing entry (null) is rejected here; an empty string is passed on to the
            // resolver.
            if (solutionLocationConfiguration == null)
            {
                throw new ConfigurationErrorsException(SolutionLocationConfigurationMissingExceptionMessage);
            }

            // The ResolvePathResult is returned as is, so callers must check whether resolution
            // succeeded.
            return pathResolverFactory.Create(environmentFolder, CustomShortcuts.Empty).Resolve(solutionLocationConfiguration);
        }
    }
}
