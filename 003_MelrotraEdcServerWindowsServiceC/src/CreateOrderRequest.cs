using System.Runtime.Serialization;

namespace Melrotra.EdcServer.WindowsService.Contract
{
    /// <summary>
    /// Provides the information in a request to create an order.
    /// </summary>
    [DataContract]
    public class CreateOrderRequest
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CreateOrderRequest"/> class.
        /// </summary>
        public CreateOrderRequest()
        {
            // Format is matched by the server against known extensions. An unknown value leads to
            // an InvalidOrderFormatFault from CreateOrder.
            Format = string.Empty;
            SolutionId = string.Empty;
            ProjectId = string.Empty;
        }

        /// <summary>
        /// Gets or sets the required order format extension.
        /// </summary>
        [DataMember]
        public string Format { get; set; }
        
        /// <summary>
        /// Gets or sets the solution id.
        /// </summary>
        [DataMember]
        public string SolutionId { get; set; }

        /// <summary>
        /// Gets or sets the project id.
        /// </summary>
        [DataMember]
        public string ProjectId { get; set; }
    }
}
