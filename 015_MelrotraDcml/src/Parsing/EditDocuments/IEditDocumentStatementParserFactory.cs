namespace Melrotra.Dcml.Parsing.EditDocuments
{
    /// <summary>
    /// Creates a <see cref="IEditDocumentStatementParser"/>
    /// </summary>
    public interface IEditDocumentStatementParserFactory
    {
        /// <summary>
        /// Creates the <see cref="IEditDocumentStatementParser"/>
        /// </summary>
        /// <returns>
        /// The created <see cref="IEditDocumentStatementParser"/>
        /// </returns>
        IEditDocumentStatementParser Create();
    }
}
