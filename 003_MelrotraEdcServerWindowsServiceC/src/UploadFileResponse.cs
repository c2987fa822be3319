using System.Runtime.Serialization;

namespace Melrotra.EdcServer.WindowsService.Contract
{
    /// <summary>
    /// Provides the information in response to a request to upload a file to an order.
    /// </summary>
    [DataContract]
    public class UploadFileResponse
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UploadFileResponse"/> class.
        /// </summary>
        public UploadFileResponse()
        {
            // An empty token stands for "no file stored" whenever the response is built in code.
            // Read it together with ProcessedSuccessfully and OrderExists before using it.
            FileToken = string.Empty;
        }

        /// <summary>
        /// Gets or sets a value indicating whether or not the file has been successfully processed.
        /// </summary>
        [DataMember]
        public bool ProcessedSuccessfully { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether or not the order was found.
        /// </summary>
        [DataMember]
        public bool OrderExists { get; set; }

        /// <summary>
        /// Gets or sets the unique file upload token.
        /// </summary>
        [DataMember]
        public string FileToken { get; set; }
    }
}
