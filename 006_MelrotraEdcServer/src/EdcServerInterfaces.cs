/*
 * Declares the order service contract and the helpers it depends on. IEdcServerService lists the
 * order operations; only CleanUpOrder carries its own route here, while the others gain JSON or
 * XML routes from the IMelrotraOrders interfaces that extend it. The remaining interfaces build an
 * order request, fetch the current request context and create a Windows service client.
 */
using System.IO;
using System.ServiceModel;
using System.ServiceModel.Web;
using Melrotra.EdcServer.Contract;
using Melrotra.EdcServer.WindowsService.Contract;

namespace Melrotra.EdcServer
{
  /// <summary>
  ///   Defines the WCF Service interface for orders
  /// </summary>
  [ServiceContract]
  public interface IEdcServerService
  {
    PublicCreateOrderResponse CreateOrder(PublicCreateOrderRequest publicCreateOrderRequest);

    PublicCreateInstructionResponse CreateInstruction(string orderToken, Stream content);

    PublicInstructionStateResponse GetInstructionState(string orderToken, string instructionToken);

    PublicFileDownloadResponse GetInstructionReport(string orderToken, string instructionToken);

    PublicFileDownloadResponse DownloadFile(string orderToken, string fileToken);

    void UploadFile(string orderToken, PublicUploadFileRequest publicUploadFileRequest);

    /// <summary>
    ///   Cleans up an order
    /// </summary>
    /// <param name="orderToken">The identifier of the order</param>
    [OperationContract]
    [WebInvoke(Method = "POST", UriTemplate = "/Orders/{orderToken}/CleanUp")]
    void CleanUpOrder(string orderToken);
  }

  public interface IOrderRequestCreator
  {
    CreateOrderRequest Create(string format, RequestContext requestContext);
  }

  public interface IRequestContextRetriever
  {
    RequestContext Get();
  }

  public interface IWindowsServiceFactory
  {
    /// <summary>
    /// WizardServerService calls Create once in each operation, so every request works with its own
    /// client.
    /// </summary>
    IEdcServerWindowsService Create();
  }
}
