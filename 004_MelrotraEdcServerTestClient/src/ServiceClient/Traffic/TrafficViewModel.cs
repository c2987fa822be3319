/*
 * Keeps the traffic list. Items published on the event broker are appended only while tracking is
 * on, and the list can be cleared on demand.
 */
namespace Melrotra.EdcServer.TestClient.ServiceClient.Traffic
{
    using Appccelerate.Events;
    using Appccelerate.EventBroker;
    using Appccelerate.EventBroker.Handlers;
    
    public class TrafficViewModel : ITrafficViewModel
    {
        public TrafficViewModel()
        {
            this.Traffic = new Traffic();
        }

        public Traffic Traffic { get; set; }

        public void ClearList()
        {
            this.Traffic.TrafficItems.Clear();
        }

        /// <summary>
        /// Appccelerate calls this for each event on the NewTrafficItem topic and dispatches it on
        /// the user-interface thread, where the bound ObservableCollection must be changed. Items
        /// that arrive while tracking is off are dropped, not queued.
        /// </summary>
        [EventSubscription("topic://NewTrafficItem", typeof(OnUserInterface))]
        public void HandleNewTrafficItem(object sender, EventArgs<TrafficItem> eventArgs)
        {
            if (this.Traffic.TrackTraffic)
            {
                this.Traffic.TrafficItems.Add(eventArgs.Value);
            }
        }
    }
}
