/*
 * Templates contract: a model, the response as text and the list action.
 */
namespace Melrotra.EdcServer.TestClient.ServiceClient.Templates
{
  public interface ITemplatesViewModel
  {
    TemplatesModel Templates { get; set; }
    string ResponseAsOneText { get; }
    void GetTemplateList();
  }
}
