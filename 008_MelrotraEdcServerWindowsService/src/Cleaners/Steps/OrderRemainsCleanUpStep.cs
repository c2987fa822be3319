/*
 * Deletes files in the subfolders of the temporary output directory that the order state depot no
 * longer knows. The directory is resolved again on each run from the configuration and environment
 * folder. Each file in each subfolder is looked up by its file name and deleted when the depot
 * returns the null file information. The deletion threshold is never read, so a file's age plays
 * no part. Files lying directly in the output directory itself are not examined.
 */
using System;
using System.IO;
using Appccelerate.IO;
using Melrotra.Configuration;
using Melrotra.Dcml.TemporaryFile;
using Melrotra.EdcServer.WindowsService.Orders;
using Melrotra.IO;
using Melrotra.IO.PathResolving;
using Melrotra.IO.PathResolving.Resolving;

namespace Melrotra.EdcServer.WindowsService.Cleaners.Steps
{
    /// <inheritdoc cref="ICleanUpStep" /> 
    public class OrderRemainsCleanUpStep : ICleanUpStep
    {
        /// <summary>
        /// These four dependencies are used only to locate the temporary output directory.
        /// </summary>
        private readonly ITemporaryFileFactory temporaryFileFactory;
        private readonly IPathResolverFactory pathResolverFactory;
        private readonly IEnvironmentFolder environmentFolder;
        private readonly IApplicationConfigurationReader applicationConfigurationReader;
        private readonly IOrderStateDepot orderStateDepot;
        private readonly IFileSystem fileSystem;

        /// <summary>
        /// Initializes a new instance of the <see cref="OrderRemainsCleanUpStep"/> class.
        /// </summary>
        public OrderRemainsCleanUpStep(
            IOrderStateDepot orderStateDepot,
            ITemporaryFileFactory temporaryFileFactory,
            IPathResolverFactory pathResolverFactory,
            IEnvironmentFolder environmentFolder,
            IApplicationConfigurationReader applicationConfigurationReader,
            IFileSystem fileSystem)
        {
            this.orderStateDepot = orderStateDepot;
            this.temporaryFileFactory = temporaryFileFactory;
            this.pathResolverFactory = pathResolverFactory;
            this.environmentFolder = environmentFolder;
            this.applicationConfigurationReader = applicationConfigurationReader;
            this.fileSystem = fileSystem;
        }

        /// <inheritdoc />
        public void CleanBefore(DateTime deletionThreshold)
        {
            var temporaryFilesPath = GetTemporaryOutputDirectoryPath();

            // A missing output directory means there is nothing to clean, so the run ends quietly.
            if (!fileSystem.DirectoryExists(temporaryFilesPath))
            {
                return;
            }

            foreach (var temporaryDirectory in fileSystem.GetSubdirectoriesOf(temporaryFilesPath))
            {
                RemoveFileRemainsFrom((string)temporaryDirectory);
            }
        }

        /// <summary>
        /// Get the output path for temporary files.
        /// </summary>
        /// <returns>The temporary output path.</returns>
        private AbsoluteFolderPath GetTemporaryOutputDirectoryPath()
        {
            // Uses the same resolver and informer setup as TemporaryDirectoryCleanUpStep, so both
            // steps work on the same directory.
            var pathResolver = pathResolverFactory.Create(environmentFolder, CustomShortcuts.Empty);
            var temporaryFileInformer = temporaryFileFactory.CreateInformer(applicationConfigurationReader, pathResolver);

            return temporaryFileInformer.GetTemporaryOutputDirectory();
        }

        /// <summary>
        /// Removes the file remains from the given directory.
        /// </summary>
        /// <param name="temporaryDirectory">The temporary directory to clean.</param>
        private void RemoveFileRemainsFrom(string temporaryDirectory)
        {
            // The string is cast back to AbsoluteFolderPath because the file system takes typed
            // paths.
            var files = fileSystem.GetFilesOf((AbsoluteFolderPath)temporaryDirectory);
            foreach (var temporaryFile in files)
            {
                DeleteIfUnused((string)temporaryFile);
            }
        }

        private void DeleteIfUnused(string temporaryFile)
        {
            if (RemainsFromDeletedOrder(temporaryFile))
            {
                fileSystem.DeleteFile((AbsoluteFilePath)temporaryFile);
            }
        }

        private bool RemainsFromDeletedOrder(string temporaryFile)
        {
            // Only the file name serves as the lookup key. For example, a file named abc123 is
            // deleted once GetFileInformationFor("abc123") yields the null information.
            var temporaryFileName = Path.GetFileName(temporaryFile);
            var fileInformation = orderStateDepot.GetFileInformationFor(temporaryFileName);

            // Only a result equal to NullFileInformation marks the file as left over; any other
            // result keeps it.
            return fileInformation == FileInformation.NullFileInformation;
        }
    }
}
