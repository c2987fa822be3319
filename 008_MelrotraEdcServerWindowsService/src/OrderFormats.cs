namespace Melrotra.EdcServer.WindowsService
{
    /// <summary>
    /// Storing constant strings.
    /// </summary>
    public static class OrderFormats
    {
        /// <summary>
        /// Instruction set format.
        /// </summary>
        public const string Osc = "osc"; 

        /// <summary>
        /// Diagram format.
        /// </summary>
        public const string Dcml = "dcml";
    }
}
