using System.Runtime.Serialization;

namespace Melrotra.EdcServer.WindowsService.Contract
{
    /// <summary>
    /// Provides the information in response to a request to create an order with an unknown extension.
    /// </summary>
    [DataContract]
    public class InvalidOrderFormatFault
    {
        /// <summary>
        /// Gets or sets a message containing information on the order format extension.
        /// </summary>
        [DataMember]
        public string Message { get; set; }
    }
}
