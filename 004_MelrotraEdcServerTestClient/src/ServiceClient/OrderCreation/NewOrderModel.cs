/*
 * Holds the order format, given at construction, that is sent when an order is created.
 */
namespace Melrotra.EdcServer.TestClient.ServiceClient.OrderCreation
{
  public class NewOrderModel : ServiceClientModelBase
  {
    public NewOrderModel(string format)
    {
      this.Format = format;
    }

    public string Format { get; set; }
  }
}
