/*
 * Holds the language identifier for a template listing request, alongside the inherited response
 * list.
 */
namespace Melrotra.EdcServer.TestClient.ServiceClient.Templates
{
    public class TemplatesModel : ServiceClientModelBase
    {
        public TemplatesModel(string languageId)
        {
            this.LanguageId = languageId;
        }

        public string LanguageId { get; set; }
    }
}
