/*
 * Code-behind for the instruction creation view: it loads its markup and exposes a static sample
 * view model holding a fixed order token, an XML instruction and one response line.
 */
namespace Melrotra.EdcServer.TestClient.ServiceClient.InstructionCreation
{
  using System.Collections.ObjectModel;
  using System.Windows.Controls;

  public partial class NewInstructionView : UserControl
  {
    public NewInstructionView()
    {
      this.InitializeComponent();
    }

    public static NewInstructionViewModel SampleData
    {
      get
      {
        // The consumer and logger are null here, so only the properties can be used;
        // CreateNewInstruction would fail on the logger call.
        return new NewInstructionViewModel(null, null)
                 {
                   NewInstruction = new NewInstructionModel
                                      {
                                        OrderToken = "{248452BD-FB4C-4E3E-925E-CAE2F80FE177}",
                                        Instruction = @"<Parameters>
    <CreateDocument>
        <Language>2055</Language>		
        <TemplateID>letter</TemplateID>
        <ShowDocumentWizard>-1</ShowDocumentWizard>
    </CreateDocument>
</Parameters>
",
                                        Responses = new Collection<string> { "200: OK" }
                                      }
                 };
      }
    }
  }
}
