/*
 * Carries the order token from a successful order creation; the private setter fixes it at
 * construction.
 */
namespace Melrotra.EdcServer.TestClient.ServiceClient.OrderCreation
{
  using System;

  public class OrderTokenChangedEventArgs : EventArgs
  {
    public OrderTokenChangedEventArgs(string latestOrderToken)
    {
      this.LatestOrderToken = latestOrderToken;
    }

    public string LatestOrderToken { get; private set; }
  }
}
