using Appccelerate.IO;
using Melrotra.EdcServer.WindowsService.Orders;
using Melrotra.IO;

namespace Melrotra.EdcServer.WindowsService.Cleaners
{
    /// <inheritdoc cref="IOrderCleaner" />
    public class OrderCleaner : IOrderCleaner
    {
        /// <summary>
        /// The depot is the source of every file path this cleaner deletes.
        /// </summary>
        private readonly IOrderStateDepot orderStateDepot;
        private readonly IFileSystem fileSystem;

        /// <summary>
        /// Initializes a new instance of the <see cref="OrderCleaner"/> class.
        /// </summary>
        /// <param name="orderStateDepot">The order state depot.</param>
        /// <param name="fileSystem">The file system.</param>
        public OrderCleaner(
            IOrderStateDepot orderStateDepot,
            IFileSystem fileSystem)
        {
            this.orderStateDepot = orderStateDepot;
            this.fileSystem = fileSystem;
        }

        /// <inheritdoc cref="IOrderCleaner" />
        public void CleanUp(string orderToken)
        {
            // Files are deleted before the order itself, because the file lists are read from the
            // depot and would no longer be reachable once the order is gone.
            DeleteUploadedFiles(orderToken);
            DeleteCreatedFiles(orderToken);
            orderStateDepot.DeleteOrder(orderToken);
        }

        /// <summary>
        /// Deletes the created files.
        /// </summary>
        /// <param name="orderToken">The order token.</param>
        private void DeleteCreatedFiles(string orderToken)
        {
            // Created files are located by the path recorded in each file information entry. An
            // order with no entries deletes nothing.
            var fileInformations = orderStateDepot.GetAllFileInformationOfOrder(orderToken);

            foreach (var fileInformation in fileInformations)
            {
                DeleteFileIfExists(fileInformation.AbsoluteFilePath);
            }
        }

        /// <summary>
        /// Deletes the uploaded files.
        /// </summary>
        /// <param name="orderToken">The order token.</param>
        private void DeleteUploadedFiles(string orderToken)
        {
            // Uploaded files are returned as absolute paths already, so they are deleted as they
            // are.
            var filePaths = orderStateDepot.GetAllUploadedFilesOfOrder(orderToken);

            foreach (var filePath in filePaths)
            {
                DeleteFileIfExists(filePath);
            }
        }

        /// <summary>
        /// Delete file if it exists.
        /// </summary>
        /// <param name="filePath">Path of the file.</param>
        private void DeleteFileIfExists(AbsoluteFilePath filePath)
        {
            // A file that has already disappeared is skipped, so a second clean-up of the same
            // order does not fail on missing files.
            if (fileSystem.FileExists(filePath))
            {
                fileSystem.DeleteFile(filePath);
            }
        }
    }
}
