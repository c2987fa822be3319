/*
 * Holds the order token and instruction text sent when an instruction is created; both start
 * empty.
 */
namespace Melrotra.EdcServer.TestClient.ServiceClient.InstructionCreation
{
  using System.Linq.Expressions;

  public class NewInstructionModel : ServiceClientModelBase
  {
    private string orderToken;

    public NewInstructionModel()
    {
      this.Instruction = string.Empty;
      this.OrderToken = string.Empty;
    }

    public string OrderToken
    {
      get
      {
        return this.orderToken;
      }

      set
      {
        // The check compares the untrimmed value with the stored trimmed one. A null value that
        // differs from the stored token makes Trim throw.
        if (this.orderToken != value)
        {
          this.orderToken = value.Trim();
          this.NotifyOfPropertyChange(() => this.OrderToken);
        }
      }
    }

    public string Instruction { get; set; }
  }
}
