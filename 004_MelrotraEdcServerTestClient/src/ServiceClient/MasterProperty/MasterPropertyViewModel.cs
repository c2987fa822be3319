/*
 * Runs the master property query with the id, language id and field values from MasterProperty.
 * The raw response text, or the exception message on failure, is shown in the model's responses.
 * This view model subscribes to no broker topics, so its inputs come only from the bound
 * properties.
 */
namespace Melrotra.EdcServer.TestClient.ServiceClient.MasterProperty
{
  using System;

  using Melrotra.EdcServer.TestClient.ServiceConsumer;
  using Melrotra.Logging;

  public class MasterPropertyViewModel : ServiceClientViewModelBase, IMasterPropertyViewModel
  {
    private readonly IEdcServiceConsumer serviceConsumer;
    private readonly ILogger logger;

    public MasterPropertyViewModel(IEdcServiceConsumer serviceConsumer, ILogger logger)
    {
      this.serviceConsumer = serviceConsumer;
      this.logger = logger;
      this.MasterProperty = new MasterPropertyModel(string.Empty, string.Empty, string.Empty);
    }

    public MasterPropertyModel MasterProperty { get; set; }

    protected override ServiceClientModelBase ServiceClientModel => this.MasterProperty;

    public void GetMasterPropertyList()
    {
      this.logger.LogSimpleMessage("Getting master properties...");
      try
      {
        var responseMessage = this.serviceConsumer.GetMasterProperty(this.MasterProperty.Id, this.MasterProperty.LanguageId, this.MasterProperty.FieldValues);
        // The success entry puts the status and a separator on its first line and the response
        // text on the next line, after CR LF.
        this.AddFormattedMessageToResponses("200 OK     -------------------------------------------------------------------\r\n" + responseMessage);
      }
      catch (Exception exception)
      {
        this.logger.LogException("Error getting master properties", exception);
        this.AddFormattedMessageToResponses(exception.Message);
      }
    }
  }
}
