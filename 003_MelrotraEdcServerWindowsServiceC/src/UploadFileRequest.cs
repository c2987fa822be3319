using System.Runtime.Serialization;

namespace Melrotra.EdcServer.WindowsService.Contract
{
    /// <summary>
    /// Provides the information in a request to upload a file to an order.
    /// </summary>
    [DataContract]
    public class UploadFileRequest
    {
        /// <summary>
        /// Gets or sets the "file name".
        /// </summary>
        [DataMember]
        public string Id { get; set; }
        
        /// <summary>
        /// Gets or sets the file content.
        /// </summary>
        [DataMember]
        public byte[] Content { get; set; }
    }
}
