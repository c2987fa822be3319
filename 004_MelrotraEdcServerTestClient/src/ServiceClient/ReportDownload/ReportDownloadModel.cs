/*
 * Holds the order and instruction tokens that identify which report to download. Both start empty
 * through their fields, and each setter notifies only when the new value differs, so republishing
 * an unchanged token stays silent.
 */
namespace Melrotra.EdcServer.TestClient.ServiceClient.ReportDownload
{
  using System.Linq.Expressions;

  public class ReportDownloadModel : ServiceClientModelBase
  {
    private string orderToken;
    private string instructionToken;

    public ReportDownloadModel()
    {
      this.orderToken = string.Empty;
      this.instructionToken = string.Empty;
    }

    public string OrderToken
    {
      get
      {
        return this.orderToken;
      }

      set
      {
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
  }
}
