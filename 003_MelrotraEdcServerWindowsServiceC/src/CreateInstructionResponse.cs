using System.Runtime.Serialization;

namespace Melrotra.EdcServer.WindowsService.Contract
{
    /// <summary>
    /// Provides the information in response to a request to create an instruction.
    /// </summary>
    [DataContract]
    public class CreateInstructionResponse
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CreateInstructionResponse"/> class.
        /// </summary>
        public CreateInstructionResponse()
        {
            // The token stays empty unless processing succeeded. When OrderExists is false, no
            // instruction was created for the token.
            InstructionToken = string.Empty;
        }

        /// <summary>
        /// Gets or sets a value indicating whether or not the instruction has been successfully processed.
        /// </summary>
        [DataMember]
        public bool ProcessedSuccessfully { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether or not the order was found.
        /// </summary>
        [DataMember]
        public bool OrderExists { get; set; }

        /// <summary>
        /// Gets or sets the instruction token.
        /// </summary>
        [DataMember]
        public string InstructionToken { get; set; }
    }
}
