using System.ServiceModel;

namespace Melrotra.EdcServer.WindowsService.Contract
{
    /// <summary>
    /// Every operation except CleanUpOrder declares a FaultContract. Only the listed fault types
    /// reach clients as typed faults; other server exceptions arrive as general faults. CreateOrder
    /// returns the order token, and every later call on that order must pass it. Files uploaded to
    /// an order should be in place before an instruction refers to them. GetInstructionState
    /// returns file tokens, and DownloadFile takes those tokens alone, without the order token.
    /// CleanUpOrder releases an order's files, so downloads for that order should be finished
    /// before calling it. Template and master-property calls are scoped by solution and project id.
    /// ClearTemplateListCache makes the next GetTemplatesList call for that scope rebuild its list.
    /// </summary>
    [ServiceContract]
    public interface IEdcServerWindowsService
    {
        /// <summary>
        /// Creates an order.
        /// </summary>
        /// <param name="createOrderRequest">The new order request.</param>
        /// <exception cref="System.ServiceModel.FaultException">Unknown extension.</exception>
        /// <returns>The order token.</returns>
        [OperationContract]
        [FaultContract(typeof(InvalidOrderFormatFault))]
        string CreateOrder(CreateOrderRequest createOrderRequest);

        /// <summary>
        /// Uploads a file to an order.
        /// </summary>
        /// <param name="orderToken">The order token.</param>
        /// <param name="uploadFileRequest">The upload file request.</param>
        /// <exception cref="System.ServiceModel.FaultException">Unknown order token.</exception>
        [OperationContract]
        [FaultContract(typeof(ResourceNotFoundFault))]
        void UploadFile(string orderToken, UploadFileRequest uploadFileRequest);

        /// <summary>
        /// Creates an instruction.
        /// </summary>
        /// <param name="orderToken">The order token.</param>
        /// <param name="instruction">The instruction (XML encoded).</param>
        /// <exception cref="System.ServiceModel.FaultException">Unknown order token.</exception>
        /// <returns>The instruction token.</returns>
        [OperationContract]
        [FaultContract(typeof(ResourceNotFoundFault))]
        string CreateInstruction(string orderToken, string instruction);

        /// <summary>
        /// Gets the instruction state.
        /// </summary>
        /// <param name="orderToken">The order token.</param>
        /// <param name="instructionToken">The instruction token.</param>
        /// <exception cref="System.ServiceModel.FaultException">Unknown order and/or instruction token.</exception>
        /// <returns>File containing processing results, ready for download.</returns>
        [OperationContract]
        [FaultContract(typeof(ResourceNotFoundFault))]
        InstructionStateResponse GetInstructionState(string orderToken, string instructionToken);

        /// <summary>
        /// Downloads a file.
        /// </summary>
        /// <param name="fileToken">The file token.</param>
        /// <exception cref="System.ServiceModel.FaultException">Unknown file token.</exception>
        /// <returns>The file containing the processing result.</returns>
        [OperationContract]
        [FaultContract(typeof(ResourceNotFoundFault))]
        FileDownloadResponse DownloadFile(string fileToken);

        /// <summary>
        /// Cleans up an order.
        /// </summary>
        /// <remarks>
        /// When an order is already completed the best practice is to call this method, thus
        /// preventing temporary files and disk space to be used for no further purpose.
        /// </remarks>
        /// <param name="orderToken">The order token.</param>
        /// <exception cref="System.ServiceModel.FaultException">Unknown order token.</exception>
        [OperationContract]
        void CleanUpOrder(string orderToken);

        /// <summary>
        /// Downloads the processing report.
        /// </summary>
        /// <param name="orderToken">The order token.</param>
        /// <param name="instructionToken">The instruction token.</param>
        /// <exception cref="ResourceNotFoundFault">Unknown order and/or instruction token.</exception>
        /// <returns>The file containing the processing report.</returns>
        [OperationContract]
        [FaultContract(typeof(ResourceNotFoundFault))]
        FileDownloadResponse DownloadProcessingReport(string orderToken, string instructionToken);

        /// <summary>
        /// Gets the templates list.
        /// </summary>
        /// <param name="getTemplatesListRequest">The get templates list request.</param>
        /// <returns>A templates structure count.</returns>
        [OperationContract]
        [FaultContract(typeof(ResourceNotFoundFault))]
        TemplatesListReponse GetTemplatesList(GetTemplatesListRequest getTemplatesListRequest);

        /// <summary>
        /// Gets the master properties.
        /// </summary>
        /// <param name="getMasterPropertiesListRequest">The get master properties list request.</param>
        /// <returns>A masterpropertylist and datalist.</returns>
        [OperationContract]
        [FaultContract(typeof(ResourceNotFoundFault))]
        MasterPropertiesListResponse GetMasterPropertiesList(
            GetMasterPropertiesListRequest getMasterPropertiesListRequest);

        /// <summary>
        /// Downloads the template.
        /// </summary>
        /// <param name="downloadTemplateRequest">The download template request.</param>
        /// <returns>A template.</returns>
        [OperationContract]
        [FaultContract(typeof(ResourceNotFoundFault))]
        FileDownloadResponse DownloadTemplate(DownloadTemplateRequest downloadTemplateRequest);

        /// <summary>
        /// Clears the template list cache.
        /// </summary>
        /// <param name="clearTemplateListCacheRequest">The clear template list cache request.</param>
        [OperationContract]
        [FaultContract(typeof(ResourceNotFoundFault))]
        void ClearTemplateListCache(ClearTemplateListCacheRequest clearTemplateListCacheRequest);
    }
}
