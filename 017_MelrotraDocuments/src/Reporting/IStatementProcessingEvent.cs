namespace Melrotra.Documents.Reporting
{
    /// <summary>
    /// An event that happened while a statement was processed, reported with the statement.
    /// </summary>
    public interface IStatementProcessingEvent : IProcessingEvent
    {
    }
}
