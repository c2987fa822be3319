#region using Directives

using Melrotra.EdcServer.Common;
using Melrotra.EdcServer.Contract;
using Melrotra.Logging;

#endregion

namespace Melrotra.EdcServer.Xml
{
  /// <summary>
  ///   Implements the WCF Service Interface in XML format
  /// </summary>
  public class MelrotraOrders : EdcServerService, IMelrotraOrders
  {
    /// <summary>
    /// Adds only the XML route attributes from IMelrotraOrders; all behaviour comes from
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
