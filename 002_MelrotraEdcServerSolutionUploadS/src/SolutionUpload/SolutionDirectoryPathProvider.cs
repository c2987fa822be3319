/*
 * Turns the configured solution directory setting into an absolute folder path.
 * GetSolutionDirectoryPath reads the raw setting through the configuration reader and passes it to
 * the path resolver. It throws InvalidSolutionDirectoryPathException when resolution fails and
 * otherwise wraps the resolved folder path. Nothing is cached, so every call rereads the
 * configuration.
 */
using System.Globalization;
using Appccelerate.IO;
using Melrotra.Configuration;
using Melrotra.IO.PathResolving;
using Melrotra.IO.PathResolving.Resolving;

namespace Melrotra.EdcServer.SolutionUploadService.SolutionUpload
{
    public class SolutionDirectoryPathProvider : ISolutionDirectoryPathProvider
    {   
        /// <summary>
        /// Application setting key that is read for the directory and quoted in the error message.
        /// </summary>
        public const string SolutionDirectoryPathConfigurationKeyName = "SolutionDirectoryPath";
        
        private readonly IApplicationConfigurationReader applicationConfigurationReader;

        private readonly IPathResolver pathResolver;

        public SolutionDirectoryPathProvider(IApplicationConfigurationReader applicationConfigurationReader, IPathResolver pathResolver)
        {
            this.applicationConfigurationReader = applicationConfigurationReader;
            this.pathResolver = pathResolver;
        }

        public AbsoluteFolderPath GetSolutionDirectoryPath()
        {   
            var configuredSolutionDirectoryPath = applicationConfigurationReader.ReadApplicationSetting(SolutionDirectoryPathConfigurationKeyName);
            var resolvedSolutionDirectoryPathResult = pathResolver.Resolve(configuredSolutionDirectoryPath);

            // The resolved flag is checked before ResolvedPath is read.
            CheckPathResolved(resolvedSolutionDirectoryPathResult, configuredSolutionDirectoryPath);

            return new AbsoluteFolderPath(resolvedSolutionDirectoryPathResult.ResolvedPath.AsAbsoluteFolderPath);
        }

        public static string FormatInvalidSolutionDirectoryPathExceptionMessage(string configuredSolutionDirectoryPath)
        {
            // Invariant culture keeps the text independent of the server locale; e.g. a setting of
            // "D:\Solutions" gives "The configured solution directory path `D:\Solutions`
            // (app.config key `SolutionDirectoryPath`) could not be resolved."
            return string.Format(CultureInfo.InvariantCulture, "The configured solution directory path `{0}` (app.config key `{1}`) could not be resolved.", configuredSolutionDirectoryPath, SolutionDirectoryPathConfigurationKeyName);
        }

        private static void CheckPathResolved(ResolvePathResult resolvedSolutionDirectoryPathResult, string configuredSolutionDirectoryPath)
        {
            if (resolvedSolutionDirectoryPathResult.Resolved)
            {
                return;
            }

            throw new InvalidSolutionDirectoryPathException(FormatInvalidSolutionDirectoryPathExceptionMessage(configuredSolutionDirectoryPath));
        }
    }
}
