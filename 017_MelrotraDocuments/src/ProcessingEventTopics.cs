/*
 * Topic URIs for processing events: errors, statement and instruction processing events, and
 * fallbacks.
 */
namespace Melrotra.Documents
{
    public static class ProcessingEventTopics
    {
        /// <summary>
        /// Publishers and subscribers have to use these exact strings for events to match.
        /// </summary>
        public const string ProcessingErrorOccurred = "topic://ProcessingErrorOccurred";
        public const string StatementProcessingEventOccurred = "topic://StatementProcessingEventOccurred";
        public const string InstructionProcessingEventOccurred = "topic://InstructionProcessingEventOccurred";
        public const string FallbackEventOccurred = "topic://FallbackEventOccurred";
    }
}
