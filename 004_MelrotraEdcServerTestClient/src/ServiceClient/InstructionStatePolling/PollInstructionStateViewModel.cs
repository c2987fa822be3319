namespace Melrotra.EdcServer.TestClient.ServiceClient.InstructionStatePolling
{
  using System;
  using System.Linq;

  using Appccelerate.EventBroker;
  using Appccelerate.EventBroker.Handlers;

  using Melrotra.EdcServer.Contract;
  using Melrotra.EdcServer.TestClient.ServiceClient.InstructionCreation;
  using Melrotra.EdcServer.TestClient.ServiceClient.OrderCreation;
  using Melrotra.EdcServer.TestClient.ServiceConsumer;
  using Melrotra.Logging;

  public class PollInstructionStateViewModel : ServiceClientViewModelBase, IPollInstructionStateViewModel
  {
    private readonly IEdcServiceConsumer serviceConsumer;
    private readonly ILogger logger;

    public PollInstructionStateViewModel(IEdcServiceConsumer serviceConsumer, ILogger logger)
    {
      this.serviceConsumer = serviceConsumer;
      this.logger = logger;
      this.InstructionState = new InstructionStateModel();
    }

    [EventPublication("topic://NewFileToken")]
    public event EventHandler<FileTokenChangedEventArgs> FileTokenChanged = delegate { };

    public InstructionStateModel InstructionState { get; set; }

    protected override ServiceClientModelBase ServiceClientModel => this.InstructionState;

    /// <summary>
    /// Each Handle overload is bound to its own topic by its attribute and takes that topic's
    /// argument type.
    /// </summary>
    [EventSubscription("topic://NewOrderToken", typeof(OnPublisher))]
    public void Handle(object sender, OrderTokenChangedEventArgs e)
    {
      this.InstructionState.OrderToken = e.LatestOrderToken;
    }

    [EventSubscription("topic://NewInstructionToken", typeof(OnPublisher))]
    public void Handle(object sender, InstructionTokenChangedEventArgs e)
    {
      this.InstructionState.InstructionToken = e.LatestInstructionToken;
    }

    public void PollInstructionState()
    {
      this.logger.LogSimpleMessage("Polling instruction state...");

      try
      {
        var response = this.serviceConsumer.GetInstructionState(this.InstructionState.OrderToken, this.InstructionState.InstructionToken);
        this.logger.LogInstructionPolled(response);
        // For example, a state of "Processing" with 2 tokens gives "200 OK     Processing  2 file
        // tokens.", followed by one line per token.
        this.AddFormattedMessageToResponses("200 OK     " + response.State + "  " + response.FileTokens.Count + " file tokens.");
        this.NotifyFileTokenChanged(response.FileTokens);

        foreach (var fileToken in response.FileTokens)
        {
          this.AddFormattedMessageToResponses(fileToken);
        }
      }
      catch (Exception exception)
      {
        this.logger.LogException("Error polling instruction state", exception);
        this.AddFormattedMessageToResponses(exception.Message);
      }
    }

    private void NotifyFileTokenChanged(PublicFileTokenList fileTokens)
    {
      // With an empty list nothing is published, so subscribers keep their previous file token;
      // only the first token is ever sent.
      if (fileTokens.Any())
      {
        this.FileTokenChanged(this, new FileTokenChangedEventArgs(fileTokens.First()));
      }
    }
  }
}
