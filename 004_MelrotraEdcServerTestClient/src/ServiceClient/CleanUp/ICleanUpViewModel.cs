/*
 * Cleanup contract: the order model, the response as text and the cleanup action.
 */
namespace Melrotra.EdcServer.TestClient.ServiceClient.CleanUp
{
  public interface ICleanUpViewModel
  {
    CleanUpModel CleanUpOrder { get; set; }
    string ResponseAsOneText { get; }
    void CleanUp();
  }
}
