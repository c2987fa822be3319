/*
 * Code-behind for the master property view: it loads its markup and offers a static sample view
 * model with empty inputs and one response line. That view model is built with a null consumer and
 * logger, so only its properties are usable.
 */
namespace Melrotra.EdcServer.TestClient.ServiceClient.MasterProperty
{
  using System.Collections.ObjectModel;
  using System.Windows.Controls;

  public partial class MasterPropertyView : UserControl
  {
    public MasterPropertyView()
    {
      this.InitializeComponent();
    }

    public static MasterPropertyViewModel SampleData
    {
      get
      {
        return new MasterPropertyViewModel(null, null)
                 {
                   MasterProperty = new MasterPropertyModel(string.Empty, string.Empty, string.Empty)
                                      {
                                        Responses = new Collection<string> { "200: OK" }
                                      }
                 };
      }
    }
  }
}
