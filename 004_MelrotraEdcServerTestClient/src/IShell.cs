/*
 * Shell contract that exposes the service client view model it holds.
 */
using Melrotra.EdcServer.TestClient.ServiceClient;

namespace Melrotra.EdcServer.TestClient
{
  public interface IShell
  {
    IServiceClientViewModel ServiceClient { get; }
  }
}
