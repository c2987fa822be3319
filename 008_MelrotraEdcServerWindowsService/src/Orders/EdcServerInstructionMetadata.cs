namespace Melrotra.EdcServer.WindowsService.Orders
{
    /// <summary>
    /// The order and instruction that an instruction's events belong to (the data of its InstructionMetadata).
    /// </summary>
    public class EdcServerInstructionMetadata
    {
        public EdcServerInstructionMetadata(string orderToken, string instructionToken)
        {
            this.OrderToken = orderToken;
            this.InstructionToken = instructionToken;
        }

        public string OrderToken { get; private set; }

        public string InstructionToken { get; private set; }
    }
}
