/*
 * Read-only view of the server URL, save folder path and request format.
 */
namespace Melrotra.EdcServer.TestClient.ServiceClient.Configuration
{
  public interface IConfigurationProvider
  {
    string ServerUrl { get; }
    string SaveFolderPath { get; }
    string RequestFormat { get; }
  }
}
