namespace Melrotra.EdcServer.TestClient.ServiceClient.InstructionCreation
{
  using System;

  using Appccelerate.EventBroker;
  using Appccelerate.EventBroker.Handlers;

  using Melrotra.EdcServer.TestClient.ServiceClient.OrderCreation;
  using Melrotra.EdcServer.TestClient.ServiceConsumer;
  using Melrotra.Logging;

  public class NewInstructionViewModel : ServiceClientViewModelBase, INewInstructionViewModel
  {
    private readonly IEdcServiceConsumer serviceConsumer;
    private readonly ILogger logger;

    public NewInstructionViewModel(IEdcServiceConsumer serviceConsumer, ILogger logger)
    {
      this.serviceConsumer = serviceConsumer;
      this.logger = logger;
      this.NewInstruction = new NewInstructionModel();
    }

    /// <summary>
    /// Initialised with an empty delegate, so raising the event with no subscribers never meets a
    /// null handler.
    /// </summary>
    [EventPublication("topic://NewInstructionToken")]
    public event EventHandler<InstructionTokenChangedEventArgs> InstructionTokenChanged = delegate { };

    public NewInstructionModel NewInstruction { get; set; }

    /// <summary>
    /// Exposes NewInstruction to the base class as the model this view model works on.
    /// </summary>
    protected override ServiceClientModelBase ServiceClientModel => this.NewInstruction;

    /// <summary>
    /// OnPublisher runs this on the publisher's thread, and the model's setter trims the incoming
    /// token.
    /// </summary>
    [EventSubscription("topic://NewOrderToken", typeof(OnPublisher))]
    public void Handle(object sender, OrderTokenChangedEventArgs e)
    {
      this.NewInstruction.OrderToken = e.LatestOrderToken;
    }

    public void CreateNewInstruction()
    {
      this.logger.LogSimpleMessage("Creating new CreateDocumentInstruction...");

      try
      {
        var response = this.serviceConsumer.CreateInstruction(this.NewInstruction.OrderToken, this.NewInstruction.Instruction);
        this.logger.LogCreatedInstruction(response.InstructionToken);
        this.OnInstructionTokenChanged(response.InstructionToken);

        this.AddFormattedMessageToResponses("200 OK     " + response.InstructionToken);
      }
      catch (Exception exception)
      {
        // Any exception in the try block is logged, and its message is added as a response line in
        // place of the success entry.
        this.logger.LogException("Error creating new instruction", exception);
        this.AddFormattedMessageToResponses(exception.Message);
      }
    }

    protected void OnInstructionTokenChanged(string latestInstructionToken)
    {
      this.InstructionTokenChanged(this, new InstructionTokenChangedEventArgs(latestInstructionToken));
    }
  }
}
