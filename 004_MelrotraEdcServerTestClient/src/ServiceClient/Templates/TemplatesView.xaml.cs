/*
 * Code-behind for the template listing view, plus a static sample view model that holds one canned
 * response.
 */
namespace Melrotra.EdcServer.TestClient.ServiceClient.Templates
{
    using System.Collections.ObjectModel;
    using System.Windows.Controls;

    public partial class TemplatesView : UserControl
    {
        public TemplatesView()
        {
            InitializeComponent();
        }

        public static TemplatesViewModel SampleData
        {
            get
            {
                // Built with null dependencies, so this instance serves only for display. Its
                // single response "200: OK" replaces the model's default empty list.
                return new TemplatesViewModel(null, null)
                {
                    Templates = new TemplatesModel(string.Empty)
                    {
                        Responses = new Collection<string>()
                        {
                            "200: OK"
                        } 
                    }
                };
            }
        }
    }
}
