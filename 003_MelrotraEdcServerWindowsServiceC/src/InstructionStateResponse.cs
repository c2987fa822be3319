using System.Runtime.Serialization;

namespace Melrotra.EdcServer.WindowsService.Contract
{
    /// <summary>
    /// Provides a response containing the state of an instruction.
    /// </summary>
    [DataContract]
    public class InstructionStateResponse
    {
        /// <summary>
        /// The unknown state.
        /// </summary>
        public const string UnknownState = "unknown";

        /// <summary>
        /// The processing state.
        /// </summary>
        public const string ProcessingState = "processing";

        /// <summary>
        /// The finished state.
        /// </summary>
        public const string FinishedState = "finished";

        /// <summary>
        /// The error state.
        /// </summary>
        public const string ErrorState = "error";

        /// <summary>
        /// Initializes a new instance of the <see cref="InstructionStateResponse"/> class.
        /// </summary>
        public InstructionStateResponse()
        {
            // A new response reports "unknown" with no tokens until the server sets a real state.
            // Clients poll until they see "finished" or "error", and read FileTokens after
            // "finished".
            State = UnknownState;
            FileTokens = new FileTokenList();
        }

        /// <summary>
        /// Gets or sets the instruction state.
        /// </summary>
        [DataMember]
        public string State { get; set; }

        /// <summary>
        /// Gets or sets the file tokens.
        /// </summary>
        [DataMember]
        public FileTokenList FileTokens { get; set; }
    }
}
