/*
 * Supplies the folder for temporary result files. It reads the
 * WebService.TemporaryResultFilesDirectory setting, treats it as a shortcut path and resolves it
 * with the injected path resolver. It throws ConfigurationErrorsException when the entry is
 * missing or cannot be resolved. Nothing is cached, so every call reads and resolves again.
 */
using Melrotra.Configuration;
using Melrotra.IO.PathResolving.Resolving;
using Appccelerate.IO;
using System.Configuration;

namespace Melrotra.Dcml.TemporaryFile.Informing
{
    public class TemporaryFileInformer : ITemporaryFileInformer
    {
        public const string TemporaryOutputDirectoryConfigurationKey = "WebService.TemporaryResultFilesDirectory";

        private readonly IApplicationConfigurationReader applicationConfigurationReader;
        private readonly IPathResolver pathResolver;

        public TemporaryFileInformer(IApplicationConfigurationReader applicationConfigurationReader,IPathResolver pathResolver)
        {
            this.pathResolver = pathResolver;
            this.applicationConfigurationReader = applicationConfigurationReader;
        }

        public AbsoluteFolderPath GetTemporaryOutputDirectory()
        {
            var configuration = ReadApplicationSetting();
            return ResolveConfigurationValue(configuration);
        }

        /// <summary>
        /// Public and static, so the exact message text can be rebuilt outside the class, for
        /// example to compare with a thrown exception; the key appears in backticks.
        /// </summary>
        public static string FormatMissingConfigurationExceptionMessage(string configurationKey)
        {
            return string.Format("Entry for temporary output directory with configuration key `{0}` with  is missing in the application configuration", configurationKey);
        }

        public static string FormatTemporaryOutputDirectoryCouldNotBeResolvedExceptionMessage(string directoryConfiguration)
        {
            return string.Format("Entry for temporary output directory  `{0}` from the application configuration could not be resolved", directoryConfiguration);
        }

        private AbsoluteFolderPath ResolveConfigurationValue(ShortcutPath directoryConfiguration)
        {
            // The shortcut path is converted back to its string form for resolving. An unresolved
            // result is reported with that same string.
            var result = pathResolver.Resolve((string)directoryConfiguration);
            if (!result.Resolved)
            {
                throw new ConfigurationErrorsException(FormatTemporaryOutputDirectoryCouldNotBeResolvedExceptionMessage((string)directoryConfiguration));
            }

            return result.ResolvedPath.AsAbsoluteFolderPath;
        }

        private ShortcutPath ReadApplicationSetting()
        {
            var setting = applicationConfigurationReader.ReadApplicationSetting(TemporaryOutputDirectoryConfigurationKey);
            if (setting == null)
            {
                throw new ConfigurationErrorsException(FormatMissingConfigurationExceptionMessage(TemporaryOutputDirectoryConfigurationKey));
            }
            // Only null counts as missing. Any other string, including an empty one, is converted
            // to a ShortcutPath and left to the resolver.
            return (ShortcutPath)setting;
        }
    }
}
