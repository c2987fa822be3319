/*
 * One captured exchange: the status code and its description, the request URL, and both message
 * bodies. The setters raise no change notification.
 */
namespace Melrotra.EdcServer.TestClient.ServiceClient.Traffic
{
    using Caliburn.Micro;

    public class TrafficItem : PropertyChangedBase
    {
        public int ReturnCode { get; set; }
        
        public string ReturnCodeDescription { get; set; }
        
        public string RequestURL { get; set; }

        public string RequestContent { get; set; }

        public string ResponseContent { get; set; }
    }
}
