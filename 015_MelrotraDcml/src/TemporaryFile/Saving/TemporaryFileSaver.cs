/*
 * Saves a file under the configured temporary output directory and returns the full path it was
 * written to. A missing or unresolvable directory setting surfaces here as the informer's
 * ConfigurationErrorsException.
 */
using Appccelerate.IO;
using Melrotra.Dcml.TemporaryFile.Informing;
using Melrotra.IO;

namespace Melrotra.Dcml.TemporaryFile.Saving
{
    public class TemporaryFileSaver : ITemporaryFileSaver
    {
        private readonly IDateTimeProvider dateTimeProvider;
        private readonly ITemporaryFileInformer temporaryOutputDirectoryConfiguration;
        private readonly IFileSystem fileSystem;

        public TemporaryFileSaver(IDateTimeProvider dateTimeProvider, ITemporaryFileInformer temporaryOutputDirectoryConfiguration, IFileSystem fileSystem)
        {
            this.dateTimeProvider = dateTimeProvider;
            this.temporaryOutputDirectoryConfiguration = temporaryOutputDirectoryConfiguration;
            this.fileSystem = fileSystem;
        }

        public AbsoluteFilePath Save(string fileName, File file)
        {
            // Temporary output is stored in one folder per hour, named `yyyy-MM-dd_HH00`.
            var temporaryOutputPath = dateTimeProvider.Now.ToString("yyyy-MM-dd_HH00");
            // Example: at 14:37 the middle segment ends in _1400, so files saved from 14:00 to
            // 14:59 share a folder. A rooted fileName would make Path.Combine drop the directory
            // and hour segments.
            var temporaryOutputFilePath =
                (AbsoluteFilePath)
                    System.IO.Path.Combine((string)temporaryOutputDirectoryConfiguration.GetTemporaryOutputDirectory(),
                        temporaryOutputPath, fileName);

            fileSystem.SaveTo(temporaryOutputFilePath, file);

            return temporaryOutputFilePath;
        }
    }
}
