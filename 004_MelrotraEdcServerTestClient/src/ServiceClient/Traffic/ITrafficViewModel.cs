/*
 * Traffic contract, which exposes only the Traffic model.
 */
namespace Melrotra.EdcServer.TestClient.ServiceClient.Traffic
{
  public interface ITrafficViewModel
  {
    Traffic Traffic { get; set; }
  }
}
