/*
 * Order creation contract: a model, the response as text, a create action and an order token
 * change event.
 */
using System;

namespace Melrotra.EdcServer.TestClient.ServiceClient.OrderCreation
{
  public interface INewOrderViewModel
  {
    event EventHandler<OrderTokenChangedEventArgs> OrderTokenChanged;
    NewOrderModel NewOrder { get; set; }
    string ResponseAsOneText { get; }
    void CreateNewOrder();
  }
}
