#region using Directives

using Melrotra.EdcServer.Common;
using Melrotra.Logging;

#endregion

namespace Melrotra.EdcServer.Json
{
  /// <summary>
  ///   Implements the WCF Service Interface in JSON format
  /// </summary>
  public class MelrotraWizard : WizardServerService, IMelrotraWizard
  {
    /// <summary>
    /// Adds only the JSON route attributes from IMelrotraWizard; all behaviour comes from
    /// WizardServerService.
    /// </summary>
    public MelrotraWizard(ILogger logger,
      ICallerAddressRetriever callerAddressRetriever, IRequestContextRetriever requestContextRetriever,
      IWindowsServiceFactory windowsServiceFactory, WebOperationContextWrapper webOperationContextWrapper)
      : base(
        logger, callerAddressRetriever, requestContextRetriever, windowsServiceFactory,
        webOperationContextWrapper)
    {
    }
  }
}
