using System.Runtime.Serialization;

namespace Melrotra.EdcServer.WindowsService.Contract
{
    /// <summary>
    /// Provides a response containing file content.
    /// </summary>
    [DataContract]
    public class FileDownloadResponse
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FileDownloadResponse"/> class.
        /// </summary>
        public FileDownloadResponse()
        {
            // The empty defaults let a response built in code serialize without nulls, even before
            // any file is attached.
            Name = string.Empty;
            Content = new byte[0];
        }

        /// <summary>
        /// Gets or sets the file name.
        /// </summary>
        [DataMember]
        public string Name { get; set; }
        
        /// <summary>
        /// Gets or sets the file content.
        /// </summary>
        [DataMember]
        public byte[] Content { get; set; }
    }
}
