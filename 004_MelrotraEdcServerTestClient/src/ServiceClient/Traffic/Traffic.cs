/*
 * Observable holder for captured request traffic: a list of items and a flag that decides whether
 * new items are recorded.
 */
namespace Melrotra.EdcServer.TestClient.ServiceClient.Traffic
{
    using System.Collections.ObjectModel;

    using Caliburn.Micro;

    public class Traffic : PropertyChangedBase
    {
        private bool trackTraffic;

        public Traffic()
        {
            this.TrafficItems = new ObservableCollection<TrafficItem>();
        }

        public ObservableCollection<TrafficItem> TrafficItems { get; set; }

        public bool TrackTraffic
        {
            get
            {
                return this.trackTraffic;
            }

            // Raises change notification on every set, even when the value is unchanged, so bound
            // controls always re-read it.
            set
            {
                this.trackTraffic = value;
                this.NotifyOfPropertyChange(() => this.TrackTraffic);
            }      
        }
    }
}
