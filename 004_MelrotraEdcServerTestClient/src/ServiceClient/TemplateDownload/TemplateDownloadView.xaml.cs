/*
 * Code-behind for the template view: it loads its markup and offers a static sample view model
 * with a fixed template name and one response line.
 */
namespace Melrotra.EdcServer.TestClient.ServiceClient.TemplateDownload
{
  using System.Collections.ObjectModel;
  using System.Windows.Controls;

  public partial class TemplateDownloadView : UserControl
  {
    public TemplateDownloadView()
    {
      this.InitializeComponent();
    }

    public static TemplateDownloadViewModel SampleData
    {
      get
      {
        // The three null arguments are the consumer, configuration provider and logger, so
        // DownloadTemplate would fail on the logger call.
        return new TemplateDownloadViewModel(null, null, null)
                 {
                   TemplateDownload = new TemplateDownloadModel
                                        {
                                          TemplateFileName = "{Blank.owt}",
                                          Responses = new Collection<string> { "200: OK" }
                                        }
                 };
      }
    }
  }
}
