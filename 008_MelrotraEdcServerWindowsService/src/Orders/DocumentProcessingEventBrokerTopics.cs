namespace Melrotra.EdcServer.WindowsService.Orders
{
    /// <summary>
    /// All document processing related topics.
    /// </summary>
    public static class DocumentProcessingEventBrokerTopics
    {
        /// <summary>
        /// The topic for the event of processing of a statement.
        /// </summary>
        public const string ProcessingStatement = "topic://Document/" + nameof(ProcessingStatement);
    }
}
