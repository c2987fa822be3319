/*
 * Requests a template by the file name in TemplateDownload, trimmed of surrounding whitespace, and
 * saves the returned bytes into the save folder taken from the configuration provider. It
 * subscribes to no broker topics. The saved path, or the exception message on failure, is added to
 * the model's responses.
 */
namespace Melrotra.EdcServer.TestClient.ServiceClient.TemplateDownload
{
  using System;
  using System.IO;

  using Melrotra.EdcServer.Contract;
  using Melrotra.EdcServer.TestClient.ServiceClient.Configuration;
  using Melrotra.EdcServer.TestClient.ServiceConsumer;
  using Melrotra.Logging;

  public class TemplateDownloadViewModel : ServiceClientViewModelBase, ITemplateDownloadViewModel
  {
    private readonly IEdcServiceConsumer edcServiceConsumer;
    private readonly IConfigurationProvider configurationProvider;
    private readonly ILogger logger;

    /// <summary>
    /// The parameters come in the order consumer, configuration provider, logger, whereas
    /// ReportDownloadViewModel takes the logger second.
    /// </summary>
    public TemplateDownloadViewModel(IEdcServiceConsumer edcServiceConsumer, IConfigurationProvider configurationProvider, ILogger logger)
    {
      this.edcServiceConsumer = edcServiceConsumer;
      this.configurationProvider = configurationProvider;
      this.logger = logger;
      this.TemplateDownload = new TemplateDownloadModel();
    }

    public TemplateDownloadModel TemplateDownload { get; set; }

    protected override ServiceClientModelBase ServiceClientModel => this.TemplateDownload;

    private string TempDirectory => this.configurationProvider.SaveFolderPath;

    public void DownloadTemplate()
    {
      this.logger.LogSimpleMessage("Downloading template...");
      try
      {
        var request = new PublicDownloadTemplateRequest
                        {
                          TemplateFileName = this.TemplateDownload.TemplateFileName.Trim()
                        };
        var fileDownloadResponse = this.edcServiceConsumer.DownloadTemplate(request);
        // Only the last segment of the returned name is kept, so the file lands directly in the
        // save folder and overwrites any file of the same name.
        var pathToWriteFile = Path.Combine(this.TempDirectory, Path.GetFileName(fileDownloadResponse.Name));
        Directory.CreateDirectory(this.TempDirectory);
        File.WriteAllBytes(pathToWriteFile, fileDownloadResponse.Content);
        this.logger.LogFileDownloaded(fileDownloadResponse);

        this.AddFormattedMessageToResponses("200 OK     " + "Saved template file to \"" + pathToWriteFile + "\"");
      }
      catch (Exception exception)
      {
        this.logger.LogException("Error downloading template", exception);
        this.AddFormattedMessageToResponses(exception.Message);
      }
    }
  }
}
