namespace Melrotra.EdcServer.WindowsService.Orders
{
    /// <summary>
    /// The order and instruction a statement belongs to (the data of its StatementMetadata). Equal
    /// when both tokens are equal.
    /// </summary>
    public class EdcServerStatementMetadata
    {
        public string OrderToken { get; set; }

        public string InstructionToken { get; set; }

        public override bool Equals(object obj)
        {
            return obj is EdcServerStatementMetadata other && other.OrderToken == this.OrderToken && other.InstructionToken == this.InstructionToken;
        }

        public override int GetHashCode()
        {
            return ((this.OrderToken?.GetHashCode() ?? 0) * 397) ^ (this.InstructionToken?.GetHashCode() ?? 0);
        }
    }
}
