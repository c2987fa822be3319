using Melrotra.EdcServer.WindowsService.Contract;

namespace Melrotra.EdcServer.WindowsService.Downloads
{
    /// <summary>
    /// Represents an instance that downloads a file.
    /// </summary>
    public interface IFileDownloader
    {
        /// <summary>
        /// Returns a <see cref="FileDownloadResponse"/> based on the file token.
        /// </summary>
        /// <param name="fileToken">The file token.</param>
        /// <returns>A <see cref="FileDownloadResponse"/> instance.</returns>
        FileDownloadResponse Get(string fileToken);
    }
}
