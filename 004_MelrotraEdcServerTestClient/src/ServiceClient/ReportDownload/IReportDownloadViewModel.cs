/*
 * Report download contract, which exposes only the report download model.
 */
namespace Melrotra.EdcServer.TestClient.ServiceClient.ReportDownload
{
  public interface IReportDownloadViewModel
  {
    ReportDownloadModel ReportDownload { get; set; }
  }
}
