/*
 * Holds the order and instruction tokens to poll, plus the last state text. All three start empty;
 * the tokens are assigned to their fields, so no notification fires during construction.
 */
namespace Melrotra.EdcServer.TestClient.ServiceClient.InstructionStatePolling
{
  using System.Linq.Expressions;

  public class InstructionStateModel : ServiceClientModelBase
  {
    private string orderToken;
    private string instructionToken;

    public InstructionStateModel()
    {
      this.orderToken = string.Empty;
      this.instructionToken = string.Empty;
      this.State = string.Empty;
    }

    public string OrderToken
    {
      get
      {
        return this.orderToken;
      }

      set
      {
        // Assigning the same value is ignored, so a repeated broker event for an unchanged token
        // raises no notification.
        if (value != this.orderToken)
        {
          this.orderToken = value;
          this.NotifyOfPropertyChange(() => this.OrderToken);
        }
      }
    }

    public string InstructionToken
    {
      get
      {
        return this.instructionToken;
      }

      set
      {
        if (value != this.instructionToken)
        {
          this.instructionToken = value;
          this.NotifyOfPropertyChange(() => this.InstructionToken);
        }
      }
    }

    public string State { get; set; }
  }
}
