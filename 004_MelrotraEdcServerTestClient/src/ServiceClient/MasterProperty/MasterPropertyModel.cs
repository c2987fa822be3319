/*
 * Holds the id, language id and field values for the master property query. All three are plain
 * settable properties that raise no change notification.
 */
namespace Melrotra.EdcServer.TestClient.ServiceClient.MasterProperty
{
  public class MasterPropertyModel : ServiceClientModelBase
  {
    public MasterPropertyModel(string id, string languageId, string fieldValues)
    {
      this.Id = id;
      this.LanguageId = languageId;
      this.FieldValues = fieldValues;
    }

    public string Id { get; set; }

    public string LanguageId { get; set; }

    public string FieldValues { get; set; }
  }
}
