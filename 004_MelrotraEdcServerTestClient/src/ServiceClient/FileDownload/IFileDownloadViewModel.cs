/*
 * File download contract: the download model, the response as text and the download action.
 */
namespace Melrotra.EdcServer.TestClient.ServiceClient.FileDownload
{
  public interface IFileDownloadViewModel
  {
    FileDownloadModel FileDownload { get; set; }
    string ResponseAsOneText { get; }
    void DownloadFile();
  }
}
