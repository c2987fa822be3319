/*
 * Top-level service client contract that collects one child view model for each server operation
 * and tool. These include order and instruction creation, state polling, report, file and template
 * downloads, upload, configuration, cleanup, batch runs, templates, master properties and traffic.
 */
using Melrotra.EdcServer.TestClient.ServiceClient.Batch;
using Melrotra.EdcServer.TestClient.ServiceClient.CleanUp;
using Melrotra.EdcServer.TestClient.ServiceClient.Configuration;
using Melrotra.EdcServer.TestClient.ServiceClient.FileDownload;
using Melrotra.EdcServer.TestClient.ServiceClient.FileUpload;
using Melrotra.EdcServer.TestClient.ServiceClient.InstructionCreation;
using Melrotra.EdcServer.TestClient.ServiceClient.InstructionStatePolling;
using Melrotra.EdcServer.TestClient.ServiceClient.MasterProperty;
using Melrotra.EdcServer.TestClient.ServiceClient.OrderCreation;
using Melrotra.EdcServer.TestClient.ServiceClient.ReportDownload;
using Melrotra.EdcServer.TestClient.ServiceClient.TemplateDownload;
using Melrotra.EdcServer.TestClient.ServiceClient.Templates;
using Melrotra.EdcServer.TestClient.ServiceClient.Traffic;

namespace Melrotra.EdcServer.TestClient.ServiceClient
{
  /// <summary>
  /// Each member is read-only, so callers can reach the child view models but cannot replace them
  /// through this interface.
  /// </summary>
  public interface IServiceClientViewModel
  {
    INewOrderViewModel NewOrder { get; }
    IFileUploadViewModel FileUpload { get; }
    INewInstructionViewModel NewInstruction { get; }
    IPollInstructionStateViewModel PollInstructionState { get; }
    IReportDownloadViewModel ReportDownload { get; }
    IFileDownloadViewModel FileDownload { get; }
    IConfigureTestClientViewModel Configuration { get; }
    ICleanUpViewModel CleanUp { get; }
    IBatchViewModel Batch { get; }
    ITemplatesViewModel Templates { get; }
    IMasterPropertyViewModel MasterProperty { get; }
    ITrafficViewModel Traffic { get; }
    ITemplateDownloadViewModel TemplateDownload { get; }
  }
}
