/*
 * Configuration view model contract that exposes the editable configuration model.
 */
namespace Melrotra.EdcServer.TestClient.ServiceClient.Configuration
{
  public interface IConfigureTestClientViewModel
  {
    IConfigurationModel Configuration { get; }
  }
}
