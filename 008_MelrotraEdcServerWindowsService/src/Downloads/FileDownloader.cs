/*
 * Serves a file download by token: it looks up stored file information for the token, fails when
 * there is none, otherwise loads the file and wraps it with its stored name.
 */
using Melrotra.EdcServer.WindowsService.Contract;
using Melrotra.EdcServer.WindowsService.Orders;
using Melrotra.IO;

namespace Melrotra.EdcServer.WindowsService.Downloads
{
    public class FileDownloader : IFileDownloader
    {
        private readonly IFileSystem fileSystem;
        private readonly IStrictOrderStateDepot orderStateDepot;

        public FileDownloader(IFileSystem fileSystem, IStrictOrderStateDepot orderStateDepot)
        {
            this.fileSystem = fileSystem;
            this.orderStateDepot = orderStateDepot;
        }

        public FileDownloadResponse Get(string fileToken)
        {
            // The order state depot maps the token to a path and a file name, and returns a
            // sentinel when the token is unknown.
            FileInformation fileInformation = orderStateDepot.GetFileInformationFor(fileToken);
            EnsureFileExists(fileInformation, fileToken);

            File file = fileSystem.LoadFrom(fileInformation.AbsoluteFilePath);
            string fileName = fileInformation.FileName;
            // The response uses the stored file name rather than the file name on disk.
            return ResponseFactory.CreateFileDownloadResponseWithFile(file, fileName);
        }

        private static void EnsureFileExists(FileInformation fileInfo, string fileToken)
        {
            // An unknown token yields the NullFileInformation sentinel rather than null; this
            // check turns it into a not-found exception that names the token.
            if (fileInfo == FileInformation.NullFileInformation)
            {
                throw new ResourceNotFoundException("File with token `" + fileToken + "` not found.");
            }
        }
    }
}
