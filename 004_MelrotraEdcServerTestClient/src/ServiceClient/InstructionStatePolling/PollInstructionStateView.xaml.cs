/*
 * Code-behind for the polling view: it loads its markup and offers a static sample view model with
 * a fixed state, fixed tokens and one response line.
 */
namespace Melrotra.EdcServer.TestClient.ServiceClient.InstructionStatePolling
{
  using System.Collections.ObjectModel;
  using System.Windows.Controls;

  public partial class PollInstructionStateView : UserControl
  {
    public PollInstructionStateView()
    {
      this.InitializeComponent();
    }

    public static PollInstructionStateViewModel SampleData
    {
      get
      {
        // Built with a null consumer and logger, so PollInstructionState would fail on the logger
        // call; only the properties can be read.
        return new PollInstructionStateViewModel(null, null)
                 {
                   InstructionState = new InstructionStateModel
                                        {
                                          State = "Processing",
                                          Responses = new Collection<string> { "200: OK" },
                                          InstructionToken = "{4B94D438-19E5-42D2-8BEE-46BF355D74D8}",
                                          OrderToken = "{248452BD-FB4C-4E3E-925E-CAE2F80FE177}"
                                        }
                 };
      }
    }
  }
}
