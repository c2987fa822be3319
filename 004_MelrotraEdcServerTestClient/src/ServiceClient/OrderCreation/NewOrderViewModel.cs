namespace Melrotra.EdcServer.TestClient.ServiceClient.OrderCreation
{
  using System;

  using Appccelerate.EventBroker;

  using Melrotra.EdcServer.Contract;
  using Melrotra.EdcServer.TestClient.ServiceConsumer;
  using Melrotra.Logging;

  public class NewOrderViewModel : ServiceClientViewModelBase, INewOrderViewModel
  {
    private readonly IEdcServiceConsumer serviceConsumer;
    private readonly ILogger logger;

    public NewOrderViewModel(IEdcServiceConsumer serviceConsumer, ILogger logger)
    {
      this.serviceConsumer = serviceConsumer;
      this.logger = logger;
      this.NewOrder = new NewOrderModel("dcml");
    }

    /// <summary>
    /// The empty delegate means raising the event never meets a null handler list.
    /// </summary>
    [EventPublication("topic://NewOrderToken")]
    public event EventHandler<OrderTokenChangedEventArgs> OrderTokenChanged = delegate { };

    public NewOrderModel NewOrder { get; set; }

    protected override ServiceClientModelBase ServiceClientModel => this.NewOrder;

    public void CreateNewOrder()
    {
      this.logger.LogSimpleMessage("Creating new Order...");
      var request = new PublicCreateOrderRequest
                      {
                        Format = this.NewOrder.Format
                      };

      try
      {
        var response = this.serviceConsumer.CreateOrder(request);
        this.logger.LogCreatedOrder(response.OrderToken);
        // Subscribers are updated with the new token before the success line is added here.
        this.OnOrderTokenChanged(response.OrderToken);

        this.AddFormattedMessageToResponses("200 OK     " + response.OrderToken);
      }
      catch (Exception exception)
      {
        // Any failure in the try block, whether from the service call or from logging the token,
        // is logged and its message shown as a response.
        this.logger.LogException("Error creating new order", exception);
        this.AddFormattedMessageToResponses(exception.Message);
      }
    }

    protected void OnOrderTokenChanged(string latestOrderToken)
    {
      this.OrderTokenChanged(this, new OrderTokenChangedEventArgs(latestOrderToken));
    }
  }
}
