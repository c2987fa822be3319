using System.Runtime.Serialization;

namespace Melrotra.EdcServer.WindowsService.Contract
{
    /// <summary>
    /// Provides the information in response to a request which contained one or more unknown resources.
    /// </summary>
    [DataContract]
    public class ResourceNotFoundFault
    {
        /// <summary>
        /// Gets or sets a message containing information on the unknown resource.
        /// </summary>
        [DataMember]
        public string Message { get; set; }
    }
}
