/*
 * Asks the service for the template list in the language id held in Templates. The raw response
 * text, or the exception message on failure, is added to the model's responses. It subscribes to
 * no broker topics.
 */
namespace Melrotra.EdcServer.TestClient.ServiceClient.Templates
{
  using System;

  using Melrotra.EdcServer.TestClient.ServiceConsumer;
  using Melrotra.Logging;

  public class TemplatesViewModel : ServiceClientViewModelBase, ITemplatesViewModel
  {
    private readonly IEdcServiceConsumer serviceConsumer;
    private readonly ILogger logger;

    public TemplatesViewModel(IEdcServiceConsumer serviceConsumer, ILogger logger)
    {
      this.serviceConsumer = serviceConsumer;
      this.logger = logger;
      this.Templates = new TemplatesModel(string.Empty);
    }

    public TemplatesModel Templates { get; set; }

    protected override ServiceClientModelBase ServiceClientModel => this.Templates;

    public void GetTemplateList()
    {
      this.logger.LogSimpleMessage("Getting templates...");
      try
      {
        var responseMessage = this.serviceConsumer.GetTemplates(this.Templates.LanguageId);
        // The success entry puts the status and a separator line first, then the response text on
        // the next line after CR LF.
        this.AddFormattedMessageToResponses("200 OK     -------------------------------------------------------------------\r\n" + responseMessage);
      }
      catch (Exception exception)
      {
        this.logger.LogException("Error getting templates", exception);
        this.AddFormattedMessageToResponses(exception.Message);
      }
    }
  }
}
