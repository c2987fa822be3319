/*
 * File upload contract, which exposes only the upload model.
 */
namespace Melrotra.EdcServer.TestClient.ServiceClient.FileUpload
{
  public interface IFileUploadViewModel
  {
    FileUploadModel FileUpload { get; set; }
  }
}
