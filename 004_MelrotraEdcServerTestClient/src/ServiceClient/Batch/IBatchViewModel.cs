/*
 * Batch contract: a batch model and the action that runs it.
 */
namespace Melrotra.EdcServer.TestClient.ServiceClient.Batch
{
  public interface IBatchViewModel
  {
    IBatchModel Batch { get; set; }
    void ExecuteBatch();
  }
}
