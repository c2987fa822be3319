using Appccelerate.IO;
using Melrotra.IO;

namespace Melrotra.EdcServer.WindowsService.Orders
{
    /// <summary>
    /// Represents an instance that stores and gets the instruction states with strict semantics.
    /// </summary>
    public interface IStrictOrderStateDepot
    {
        /// <summary>
        /// Adds a order to the state depot.
        /// </summary>
        /// <param name="orderToken">The order token.</param>
        /// <param name="orderFormat">The format of the order.</param>
        /// <param name="solutionId">The solution identifier.</param>
        /// <param name="projectId">The project identifier.</param>
        /// <exception cref="Melrotra.EdcServer.WindowsService.Orders.StrictOrderStateDepot.OrderTokenExistsException">If the order token already exists in the depot.</exception>
        void AddOrder(string orderToken, string orderFormat, string solutionId, string projectId);

        /// <summary>
        /// Gets the order format of a order.
        /// </summary>
        /// <exception cref="Melrotra.EdcServer.WindowsService.Orders.StrictOrderStateDepot.OrderTokenNotFoundException">Thrown if the given order token is not in the depot.</exception>
        /// <param name="orderToken">The order token.</param>
        /// <returns>The format of the order.</returns>
        string GetFormatOfOrder(string orderToken);

        /// <summary>
        /// Adds a file to an order.
        /// </summary>
        /// <param name="orderToken">The order token.</param>
        /// <param name="fileId">The file identifier.</param>
        /// <param name="absoluteFilePath">Absolute path of the file.</param>
        /// <exception cref="Melrotra.EdcServer.WindowsService.Orders.StrictOrderStateDepot.OrderTokenNotFoundException">Thrown if the given order token is not in the depot.</exception>
        /// <exception cref="Melrotra.EdcServer.WindowsService.Orders.StrictOrderStateDepot.FileWithIdentifierAlreadyExistsException">Thrown if there is already a file with the given file identifier.</exception>
        /// <exception cref="Melrotra.EdcServer.WindowsService.Orders.StrictOrderStateDepot.FileWithFileNameAlreadyExistsException">Thrown if there is already a file with the same name.</exception>
        void AddFileForOrder(string orderToken, string fileId, AbsoluteFilePath absoluteFilePath);

        /// <summary>
        /// Adds a instruction to an order.
        /// </summary>
        /// <param name="orderToken">The order token.</param>
        /// <param name="instructionToken">The instruction token.</param>
        /// <exception cref="Melrotra.EdcServer.WindowsService.Orders.StrictOrderStateDepot.OrderTokenNotFoundException">Thrown if the given order token is not in the depot.</exception>
        /// <exception cref="Melrotra.EdcServer.WindowsService.Orders.StrictOrderStateDepot.InstructionTokenExistsException">If the instruction token already exists in the depot.</exception>
        void AddInstruction(string orderToken, string instructionToken);

        /// <summary>
        /// Gets the instruction progress for a instruction.
        /// </summary>
        /// <param name="orderToken">The order token.</param>
        /// <param name="instructionToken">The instruction token.</param>
        /// <exception cref="Melrotra.EdcServer.WindowsService.Orders.StrictOrderStateDepot.OrderTokenNotFoundException">Thrown if the given order token is not in the depot.</exception>
        /// <exception cref="Melrotra.EdcServer.WindowsService.Orders.StrictOrderStateDepot.InstructionTokenNotFoundException">Thrown if the given instruction token is not in the depot.</exception>
        /// <returns>Progress of the instruction.</returns>
        InstructionProgress GetInstructionProgress(string orderToken, string instructionToken);

        /// <summary>
        /// Gets meta data of a file to download.
        /// </summary>
        /// <param name="fileToken">The file token.</param>
        /// <returns>File meta data.</returns>
        /// <exception cref="Melrotra.EdcServer.WindowsService.Orders.StrictOrderStateDepot.FileWithTokenNotFoundException">Thrown if the given file token is not in the depot.</exception>
        FileInformation GetFileInformationFor(string fileToken);

        /// <summary>
        /// Dumps the content of the depot in a debug friendly string.
        /// </summary>
        /// <returns>A string dump of the content.</returns>
        string Dump();

        /// <summary>
        /// Gets the processing report of an instruction.
        /// </summary>
        /// <param name="orderToken">The order token.</param>
        /// <param name="instructionToken">The instruction token.</param>
        /// <returns>Informations of the processing report.</returns>
        ProcessingReportInformation GetProcessingReport(string orderToken, string instructionToken);
    }
}
