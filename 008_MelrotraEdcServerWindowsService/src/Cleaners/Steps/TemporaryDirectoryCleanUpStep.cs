/*
 * Removes subfolders of the temporary output directory that contain no files at any depth. The
 * directory is resolved on each run in the same way as in OrderRemainsCleanUpStep, and a missing
 * directory ends the run. The deletion threshold is never read, so an empty folder is removed
 * whatever its age. Files lying directly in the output directory are never touched.
 */
using System;
using System.Linq;
using Appccelerate.IO;
using Melrotra.Configuration;
using Melrotra.Dcml.TemporaryFile;
using Melrotra.IO;
using Melrotra.IO.PathResolving;
using Melrotra.IO.PathResolving.Resolving;

namespace Melrotra.EdcServer.WindowsService.Cleaners.Steps
{
    /// <inheritdoc cref="ICleanUpStep" /> 
    public class TemporaryDirectoryCleanUpStep : ICleanUpStep
    {
        /// <summary>
        /// The first four dependencies are used only to locate the temporary output directory.
        /// </summary>
        private readonly ITemporaryFileFactory temporaryFileFactory;
        private readonly IPathResolverFactory pathResolverFactory;
        private readonly IEnvironmentFolder environmentFolder;
        private readonly IApplicationConfigurationReader applicationConfigurationReader;
        private readonly IFileSystem fileSystem;

        /// <summary>
        /// Initializes a new instance of the <see cref="TemporaryDirectoryCleanUpStep"/> class.
        /// </summary>
        public TemporaryDirectoryCleanUpStep(
            ITemporaryFileFactory temporaryFileFactory,
            IPathResolverFactory pathResolverFactory,
            IEnvironmentFolder environmentFolder,
            IApplicationConfigurationReader applicationConfigurationReader,
            IFileSystem fileSystem)
        {
            this.temporaryFileFactory = temporaryFileFactory;
            this.pathResolverFactory = pathResolverFactory;
            this.environmentFolder = environmentFolder;
            this.applicationConfigurationReader = applicationConfigurationReader;
            this.fileSystem = fileSystem;
        }

        /// <inheritdoc />
        public void CleanBefore(DateTime deletionThreshold)
        {
            var temporaryFilesPath = GetTemporaryOutputDirectory();

            if (!fileSystem.DirectoryExists(temporaryFilesPath))
            {
                return;
            }

            // Only direct subfolders are checked. An empty folder nested inside a subfolder that
            // holds files somewhere is left in place.
            foreach (var subdirectory in fileSystem.GetSubdirectoriesOf(temporaryFilesPath))
            {
                // The "*" pattern matches every file name, so any file anywhere beneath the
                // subfolder keeps the subfolder.
                var files = fileSystem.GetFilesOfRecursive(subdirectory, "*");
                // A folder holding only nested subfolders without any files also counts as empty, and
                // the recursive delete removes those nested folders with it.
                if (!files.Any())
                {
                    fileSystem.DeleteDirectoryRecursive(subdirectory);
                }
            }
        }

        /// <summary>
        /// Gets the temporary output directory.
        /// </summary>
        /// <returns>The temporary output directory.</returns>
        private AbsoluteFolderPath GetTemporaryOutputDirectory()
        {
            var pathResolver = pathResolverFactory.Create(environmentFolder, CustomShortcuts.Empty);
            var temporaryFileInformer = temporaryFileFactory.CreateInformer(applicationConfigurationReader, pathResolver);

            return temporaryFileInformer.GetTemporaryOutputDirectory();
        }
    }
}
