/*
 * Template download contract: a model, the response as text and the download action.
 */
namespace Melrotra.EdcServer.TestClient.ServiceClient.TemplateDownload
{
  public interface ITemplateDownloadViewModel
  {
    TemplateDownloadModel TemplateDownload { get; set; }
    string ResponseAsOneText { get; }
    void DownloadTemplate();
  }
}
