/*
 * Holds the template file name to download. It starts empty, and the setter notifies only when the
 * new value differs from the stored one.
 */
namespace Melrotra.EdcServer.TestClient.ServiceClient.TemplateDownload
{
  using System.Linq.Expressions;

  public class TemplateDownloadModel : ServiceClientModelBase
  {
    private string templateFileName;

    public TemplateDownloadModel()
    {
      this.templateFileName = string.Empty;
    }

    public string TemplateFileName
    {
      get
      {
        return this.templateFileName;
      }

      set
      {
        if (value != this.templateFileName)
        {
          this.templateFileName = value;
          this.NotifyOfPropertyChange(() => this.TemplateFileName);
        }
      }
    }
  }
}
