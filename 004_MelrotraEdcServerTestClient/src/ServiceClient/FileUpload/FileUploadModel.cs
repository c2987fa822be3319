/*
 * Holds the input for a file upload. The order token and file id live in fields, while the file
 * path is read from and written straight through to the injected user settings, so the path
 * outlives this model. Each setter calls NotifyOfPropertyChange after storing.
 */
namespace Melrotra.EdcServer.TestClient.ServiceClient.FileUpload
{
  using System.Linq.Expressions;

  public class FileUploadModel : ServiceClientModelBase
  {
    private readonly IUserSettings userSettings;
    private string orderToken;
    private string fileId;

    public FileUploadModel(IUserSettings userSettings)
    {
      this.userSettings = userSettings;
      // FileId starts empty through its setter; OrderToken stays null until it is assigned.
      this.FileId = string.Empty;
    }

    public string OrderToken
    {
      get
      {
        return this.orderToken;
      }

      set
      {
        this.orderToken = value;
        this.NotifyOfPropertyChange(() => this.OrderToken);
      }
    }

    public string FileId
    {
      get
      {
        return this.fileId;
      }

      set
      {
        this.fileId = value;
        this.NotifyOfPropertyChange(() => this.FileId);
      }
    }

    public string FilePath
    {
      get
      {
        return this.userSettings.FileUploadPath;
      }

      set
      {
        this.userSettings.FileUploadPath = value;
        this.NotifyOfPropertyChange(() => this.FilePath);
      }
    }
  }
}
