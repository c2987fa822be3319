/*
 * Code-behind for the report view: it loads its markup and offers a static sample view model with
 * placeholder tokens. That view model is built with a null consumer, logger and configuration
 * provider, so only its properties are usable.
 */
namespace Melrotra.EdcServer.TestClient.ServiceClient.ReportDownload
{
  using System.Windows.Controls;

  public partial class ReportDownloadView : UserControl
  {
    public ReportDownloadView()
    {
      this.InitializeComponent();
    }

    public static ReportDownloadViewModel SampleData
    {
      get
      {
        var model = new ReportDownloadModel
                      {
                        InstructionToken = "instruction token",
                        OrderToken = "order token"
                      };

        return new ReportDownloadViewModel(null, null, null)
                 {
                   ReportDownload = model
                 };
      }
    }
  }
}
