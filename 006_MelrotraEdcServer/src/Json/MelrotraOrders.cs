#region using Directives
using System.ServiceModel;
using System.ServiceModel.Web;
using Melrotra.EdcServer.Common;
using Melrotra.Logging;

#endregion

namespace Melrotra.EdcServer.Json
{
  /// <summary>
  ///   Implements the WCF Service Interface in JSON format
  /// </summary>
  public class MelrotraOrders : EdcServerService, IMelrotraOrders
  {
    /// <summary>
    /// Adds only the JSON route attributes from IMelrotraOrders; all behaviour comes from
    /// EdcServerService.
    /// </summary>
    public MelrotraOrders(ILogger logger, IOrderRequestCreator orderRequestCreator,
      ICallerAddressRetriever callerAddressRetriever, IRequestContextRetriever requestContextRetriever,
      IWindowsServiceFactory windowsServiceFactory, WebOperationContextWrapper webOperationContextWrapper)
      : base(
        logger, orderRequestCreator, callerAddressRetriever, requestContextRetriever, windowsServiceFactory,
        webOperationContextWrapper)
    {
    }
  }
}
