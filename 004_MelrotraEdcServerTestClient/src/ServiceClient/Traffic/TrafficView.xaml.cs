/*
 * Code-behind for the traffic view, plus a static sample view model filled with four canned items.
 */
namespace Melrotra.EdcServer.TestClient.ServiceClient.Traffic
{
    using System.Collections.ObjectModel;
    using System.Windows.Controls;

    using Melrotra.EdcServer.TestClient.ServiceClient.Traffic;

    public partial class TrafficView : UserControl
    {
        public TrafficView()
        {
            InitializeComponent();
        }

        public static TrafficViewModel SampleData
        {
            get
            {
                // The sample replaces the default Traffic with one whose list holds four items.
                // Only the first item has a description and bodies; the other three show just the
                // URL and code 200. TrackTraffic stays false, which affects only live handling and
                // not these preset items.
                return new TrafficViewModel
                {
                    Traffic = new Traffic()
                    {
                        TrafficItems = new ObservableCollection<TrafficItem>()
                        {
                                new TrafficItem { RequestURL = "URL", ReturnCode = 200, ReturnCodeDescription = "okay", RequestContent = "request content", ResponseContent = "response content" },
                                new TrafficItem { RequestURL = "URL", ReturnCode = 200 },
                                new TrafficItem { RequestURL = "URL", ReturnCode = 200 },
                                new TrafficItem { RequestURL = "URL", ReturnCode = 200 }
                        }   
                    }
                };
            }
        }
    }
}
