/*
 * Serves a stored processing report as a file download: the strict depot supplies the saved path
 * and the download name, the file system loads the bytes, and the response factory wraps them. A
 * missing order, instruction or report surfaces as the depot's ResourceNotFoundException before
 * any file is read.
 */
using Melrotra.EdcServer.WindowsService.Contract;
using Melrotra.IO;

namespace Melrotra.EdcServer.WindowsService.Orders.Reporting
{
    public class ProcessingReportDownloader
    {
        private readonly IStrictOrderStateDepot orderStateDepot;
        private readonly IFileSystem fileSystem;

        public ProcessingReportDownloader(IStrictOrderStateDepot orderStateDepot, IFileSystem fileSystem)
        {
            this.orderStateDepot = orderStateDepot;
            this.fileSystem = fileSystem;
        }

        public virtual FileDownloadResponse Get(string orderToken, string instructionToken)
        {
            var processingReportInformation = this.orderStateDepot.GetProcessingReport(orderToken, instructionToken);
            var reportFile = this.fileSystem.LoadFrom(processingReportInformation.AbsoluteFilePath);
            var reportFilename = processingReportInformation.FileName;

            // The loaded content is cast to a byte array for the response body, and the stored
            // report name is used as the download filename.
            return ResponseFactory.CreateFileDownloadResponseWithFile((byte[])reportFile, reportFilename);
        }
    }
}
