/*
 * Batch state: the source folder path and an observable list of orders.
 */
using System.Collections.ObjectModel;

namespace Melrotra.EdcServer.TestClient.ServiceClient.Batch
{
  public interface IBatchModel
  {
    string FolderPath { get; set; }
    ObservableCollection<BatchOrder> Orders { get; set; }
  }
}
