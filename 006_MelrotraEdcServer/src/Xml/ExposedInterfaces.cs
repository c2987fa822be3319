using System.IO;
using System.ServiceModel;
using System.ServiceModel.Web;
using Melrotra.EdcServer.Contract;
using Melrotra.EdcServer.WizardService.Contract;

namespace Melrotra.EdcServer.Xml
{
  /// <summary>
  ///   Defines the WCF Service interface, used for XML Based Orders
  /// </summary>
  [ServiceContract]
  public interface IMelrotraOrders : IEdcServerService
  {
    /// <summary>
    ///   Adds an Order
    /// </summary>
    /// <param name="createOrderRequest">
    ///   The data need to create an order
    /// </param>
    /// <returns>
    ///   The Order Token, that identify the Order
    /// </returns>
    [OperationContract]
    [WebInvoke(Method = "POST",
      BodyStyle = WebMessageBodyStyle.Bare,
      ResponseFormat = WebMessageFormat.Xml,
      UriTemplate = "/Orders/New")]
    PublicCreateOrderResponse CreateOrder(PublicCreateOrderRequest createOrderRequest);

    /// <summary>
    ///   Uploads a file needed for an order
    /// </summary>
    /// <param name="orderToken">The identifier of the order</param>
    /// <param name="publicUploadFileRequest">File and Metadata send with the request</param>
    [OperationContract]
    [WebInvoke(Method = "POST",
      BodyStyle = WebMessageBodyStyle.Bare,
      RequestFormat = WebMessageFormat.Xml,
      UriTemplate = "/Orders/{orderToken}/File")]
    [XmlSerializerFormat]
    void UploadFile(string orderToken, PublicUploadFileRequest publicUploadFileRequest);

    /// <summary>
    ///   Creates a Instruction
    /// </summary>
    /// <param name="orderToken">Identifier of the instruction</param>
    /// <param name="content">The instruction document as a xml-file</param>
    /// <returns>Instruction token</returns>
    [OperationContract]
    [WebInvoke(Method = "POST",
      BodyStyle = WebMessageBodyStyle.Bare,
      ResponseFormat = WebMessageFormat.Xml,
      UriTemplate = "/Orders/{orderToken}/Instructions/New")]
    PublicCreateInstructionResponse CreateInstruction(string orderToken, Stream content);

    /// <summary>
    ///   Get the state of the instruction
    /// </summary>
    /// <param name="orderToken">Identifier of the order</param>
    /// <param name="instructionToken">Instruction token</param>
    /// <returns>State of the instruction</returns>
    [OperationContract]
    [WebInvoke(Method = "GET",
      BodyStyle = WebMessageBodyStyle.Bare,
      ResponseFormat = WebMessageFormat.Xml,
      UriTemplate = "/Orders/{orderToken}/Instructions/{instructionToken}/State")]
    PublicInstructionStateResponse GetInstructionState(string orderToken, string instructionToken);

    /// <summary>
    ///   Gets the processing report of the instruction
    /// </summary>
    /// <param name="orderToken">Identifier of the order</param>
    /// <param name="instructionToken">Instruction token</param>
    /// <returns>The report as a XLSX-file</returns>
    [OperationContract]
    [WebInvoke(Method = "GET",
      BodyStyle = WebMessageBodyStyle.Bare,
      ResponseFormat = WebMessageFormat.Xml,
      UriTemplate = "/Orders/{orderToken}/Instructions/{instructionToken}/Report")]
    PublicFileDownloadResponse GetInstructionReport(string orderToken, string instructionToken);

    /// <summary>
    ///   Gets a file with the specified id and the token, which was generated while creating the order.
    /// </summary>
    /// <param name="orderToken">
    ///   The token, which was generated while creating the order.
    /// </param>
    /// <param name="fileToken"> The identifier of the file</param>
    /// <returns>
    ///   The document having the Mime-Type "application/octet-stream" as a byte-array.
    /// </returns>
    [OperationContract]
    [WebInvoke(Method = "GET",
      BodyStyle = WebMessageBodyStyle.Bare,
      ResponseFormat = WebMessageFormat.Xml,
      UriTemplate = "/Orders/{orderToken}/File/{FileToken}")]
    PublicFileDownloadResponse DownloadFile(string orderToken, string fileToken);
  }

  /// <summary>
  ///   Defines Generic Help WCF Service Interface in XML format
  /// </summary>
  [ServiceContract]
  public interface IMelrotraWizard : IWizardServerService
  {
    /// <summary>
    ///   Returns all available templates
    /// </summary>
    /// <returns>An instance of PublicTemplatesListReponse or null for bad request cases</returns>
    [OperationContract]
    [WebInvoke(Method = "GET", UriTemplate = "/Templates/List?languageCode={languageCode}", ResponseFormat = WebMessageFormat.Xml)]
    new PublicTemplatesListReponse GetTemplatesList(string languageCode);

    /// <summary>
    ///   Gets the master properties list for a template
    /// </summary>
    /// <param name="id">The file id</param>
    /// <param name="languageCode">
    ///   The expected language of the returned master property list, if applicable as per the template's
    ///   settings
    /// </param>
    /// <param name="fieldValues">
    ///   Field values for the fields the template has in designer (them sometimes been functions of other fields)
    /// </param>
    /// <returns>An instance of <see cref="PublicMasterPropertiesListResponse" /> or null for bad request cases</returns>
    [OperationContract]
    [WebInvoke(Method = "GET", UriTemplate = "/Template/MasterProperties/List/{id}?languageCode={languageCode}&fieldValues={fieldValues}",
      ResponseFormat = WebMessageFormat.Xml)]
    new PublicMasterPropertiesListResponse GetMasterPropertiesList(string id, string languageCode, string fieldValues);

    /// <summary>
    ///   Downloads a template
    /// </summary>
    /// <returns>An instance of <see cref="PublicFileDownloadResponse" /> or null for bad request cases</returns>
    [OperationContract]
    [WebInvoke(Method = "POST", UriTemplate = "/Template/Download", ResponseFormat = WebMessageFormat.Xml)]
    new PublicFileDownloadResponse DownloadTemplate(PublicDownloadTemplateRequest downloadTemplateRequest);

    /// <summary>
    ///  Clear the Cache of the processors
    /// </summary>
    [OperationContract]
    [WebInvoke(Method = "GET", UriTemplate = "/Templates/List/Cache/Clear", ResponseFormat = WebMessageFormat.Xml)]
    new PublicClearTemplateListCacheResponse ClearTemplateListCache();
  }
}
