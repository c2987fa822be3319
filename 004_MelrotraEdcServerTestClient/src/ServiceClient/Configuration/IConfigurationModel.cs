/*
 * Editable configuration: save folder path, server URL and request format.
 */
namespace Melrotra.EdcServer.TestClient.ServiceClient.Configuration
{
  public interface IConfigurationModel
  {
    string SaveFolderPath { get; set; }
    string ServerUrl { get; set; }
    string RequestFormat { get; set; }
  }
}
