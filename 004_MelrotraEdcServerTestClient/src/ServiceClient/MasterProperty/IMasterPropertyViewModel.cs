/*
 * Master property contract: a model, the response as text and the list action.
 */
namespace Melrotra.EdcServer.TestClient.ServiceClient.MasterProperty
{
  public interface IMasterPropertyViewModel
  {
    MasterPropertyModel MasterProperty { get; set; }
    string ResponseAsOneText { get; }
    void GetMasterPropertyList();
  }
}
