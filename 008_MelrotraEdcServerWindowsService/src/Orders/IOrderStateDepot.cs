using System;
using System.Collections.Generic;
using Appccelerate.IO;
using Melrotra.EdcServer.WindowsService.Solutions.Loading;
using Melrotra.IO;

namespace Melrotra.EdcServer.WindowsService.Orders
{
    /// <summary>
    /// Represents an instance that stores and gets the instruction states.
    /// </summary>
    public interface IOrderStateDepot
    {
        /// <summary>
        /// Sets the instruction state to finished.
        /// </summary>
        /// <param name="orderToken">The order token.</param>
        /// <param name="instructionToken">The instruction token.</param>
        void SetInstructionStateToFinished(string orderToken, string instructionToken);

        /// <summary>
        /// Sets the instruction state to error.
        /// </summary>
        /// <param name="orderToken">The order token.</param>
        /// <param name="instructionToken">The instruction token.</param>
        void SetInstructionStateToError(string orderToken, string instructionToken);

        /// <summary>
        /// Gets meta data of a file to download.
        /// </summary>
        /// <param name="fileToken">The file token.</param>
        /// <returns>File meta data.</returns>
        FileInformation GetFileInformationFor(string fileToken);

        /// <summary>
        /// Looks up a single uploaded file of an order by its file id. The result type reports
        /// whether a file was found.
        /// </summary>
        FindFileResult GetUploadedFileOfOrder(string orderToken, string fileId);

        /// <summary>
        /// Deletes the order.
        /// </summary>
        /// <param name="orderToken">The order token.</param>
        void DeleteOrder(string orderToken);

        /// <summary>
        /// Gets all file information of order.
        /// </summary>
        /// <param name="orderToken">The order token.</param>
        /// <returns>The file information of the order.</returns>
        IEnumerable<FileInformation> GetAllFileInformationOfOrder(string orderToken);

        /// <summary>
        /// Gets all orders without activity since.
        /// </summary>
        /// <param name="pointInTime">The point in time.</param>
        /// <returns>The tokens of the inactive orders.</returns>
        IEnumerable<string> GetAllOrdersWithoutActivitySince(DateTime pointInTime);

        /// <summary>
        /// Gets all uploaded files of an order.
        /// </summary>
        /// <param name="orderToken">The order token.</param>
        /// <returns>The paths of the uploaded files.</returns>
        IEnumerable<AbsoluteFilePath> GetAllUploadedFilesOfOrder(string orderToken);

        /// <summary>
        /// Gets the solution and project for a given order.
        /// </summary>
        /// <param name="orderToken">The order token.</param>
        /// <returns>The solution and the project object the order token is connected with.</returns>
        SolutionAndProject GetSolutionAndProjectForOrder(string orderToken);

        /// <summary>
        /// Records a report file for one instruction of an order, with the file's absolute path and
        /// the name under which it is reported.
        /// </summary>
        void AddReport(string orderToken, string instructionToken, AbsoluteFilePath reportFilePath, string reportFileName);
    }
}
