namespace Melrotra.EdcServer.TestClient.ServiceClient.ReportDownload
{
  using System;
  using System.IO;

  using Appccelerate.EventBroker;
  using Appccelerate.EventBroker.Handlers;

  using Melrotra.EdcServer.TestClient.ServiceClient.Configuration;
  using Melrotra.EdcServer.TestClient.ServiceClient.InstructionCreation;
  using Melrotra.EdcServer.TestClient.ServiceClient.OrderCreation;
  using Melrotra.EdcServer.TestClient.ServiceConsumer;
  using Melrotra.Logging;

  public class ReportDownloadViewModel : ServiceClientViewModelBase, IReportDownloadViewModel
  {
    private readonly ILogger logger;
    private readonly IEdcServiceConsumer serviceConsumer;
    private readonly IConfigurationProvider configurationProvider;

    public ReportDownloadViewModel(IEdcServiceConsumer serviceConsumer, ILogger logger, IConfigurationProvider configurationProvider)
    {
      this.serviceConsumer = serviceConsumer;
      this.logger = logger;
      this.configurationProvider = configurationProvider;
      this.ReportDownload = new ReportDownloadModel();
    }

    public ReportDownloadModel ReportDownload { get; set; }

    protected override ServiceClientModelBase ServiceClientModel => this.ReportDownload;

    /// <summary>
    /// Read from the provider each time it is used rather than cached here.
    /// </summary>
    private string TempDirectory => this.configurationProvider.SaveFolderPath;

    [EventSubscription("topic://NewOrderToken", typeof(OnPublisher))]
    public void Handle(object sender, OrderTokenChangedEventArgs e)
    {
      this.ReportDownload.OrderToken = e.LatestOrderToken;
    }

    [EventSubscription("topic://NewInstructionToken", typeof(OnPublisher))]
    public void Handle(object sender, InstructionTokenChangedEventArgs e)
    {
      this.ReportDownload.InstructionToken = e.LatestInstructionToken;
    }

    public void DownloadReport()
    {
      this.logger.LogSimpleMessage("Downloading report...");

      try
      {
        var fileDownloadResponse = this.serviceConsumer.DownloadReport(this.ReportDownload.OrderToken, this.ReportDownload.InstructionToken);
        // Path.GetFileName keeps only the last segment of the returned name, so "a/b/report.pdf"
        // is saved as "report.pdf" directly in the folder.
        var pathToWriteFile = Path.Combine(this.TempDirectory, Path.GetFileName(fileDownloadResponse.Name));
        // CreateDirectory does nothing if the folder exists and otherwise creates it with any
        // missing parents; WriteAllBytes replaces a file of the same name.
        Directory.CreateDirectory(this.TempDirectory);
        File.WriteAllBytes(pathToWriteFile, fileDownloadResponse.Content);
        this.logger.LogFileDownloaded(fileDownloadResponse);

        this.AddFormattedMessageToResponses("200 OK     " + "Saved file to \"" + pathToWriteFile + "\"");
      }
      catch (Exception exception)
      {
        this.logger.LogException("Error downloading report", exception);
        this.AddFormattedMessageToResponses(exception.Message);
      }
    }
  }
}
