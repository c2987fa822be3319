/*
 * Code-behind for the order view: it loads its markup and offers a static sample view model with
 * format "dcml" and one response line, built with a null consumer and logger.
 */
namespace Melrotra.EdcServer.TestClient.ServiceClient.OrderCreation
{
  using System.Collections.ObjectModel;
  using System.Windows.Controls;

  public partial class NewOrderView : UserControl
  {
    public NewOrderView()
    {
      this.InitializeComponent();
    }

    public static NewOrderViewModel SampleData
    {
      get
      {
        return new NewOrderViewModel(null, null)
                 {
                   NewOrder = new NewOrderModel("dcml")
                                {
                                  Responses = new Collection<string> { "200: OK" }
                                }
                 };
      }
    }
  }
}
