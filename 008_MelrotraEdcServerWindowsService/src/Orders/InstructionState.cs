namespace Melrotra.EdcServer.WindowsService.Orders
{
    /// <summary>
    /// The possible states of an instruction execution.
    /// </summary>
    public enum InstructionState
    {
        /// <summary>
        /// The system is currently processing an instruction.
        /// </summary>
        Processing,

        /// <summary>
        /// The processing of the instruction is finished.
        /// </summary>
        Finished,

        /// <summary>
        /// The processing of the instruction failed.
        /// </summary>
        Error,

        /// <summary>
        /// The state of the instruction is currently unavailable. E.g. because of internal services are down.
        /// </summary>
        Unavailable
    }
}
