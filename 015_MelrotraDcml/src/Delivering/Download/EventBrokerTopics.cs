namespace Melrotra.Dcml.Delivering.Download
{
    /// <summary>
    ///     Contains the topic names for the topics published by this library through the event broker
    /// </summary>
    public static class EventBrokerTopics
    {
        /// <summary>
        ///     Published when a temporary file is created by the temporary output delivery strategy
        /// </summary>
        public const string TemporaryFileCreated = "topic://TemporaryOutput.FileCreated";

        /// <summary>
        ///     Published when an instruction is finished by the output delivery strategy
        ///     The topic has as payload a <see cref="FileProcessingResult" />
        /// </summary>
        public const string InstructionFinished = "topic://Instruction.Finished";
    }
}
