namespace Melrotra.Dcml.Parsing.CreateDocuments
{
    /// <summary>
    /// Creates a <see cref="ICreateDocumentStatementParser"/>
    /// </summary>
    public interface ICreateDocumentStatementParserFactory
    {
        /// <summary>
        /// Creates the <see cref="ICreateDocumentStatementParser"/>
        /// </summary>
        /// <returns>The created <see cref="ICreateDocumentStatementParser"/></returns>
        ICreateDocumentStatementParser Create();
    }
}
