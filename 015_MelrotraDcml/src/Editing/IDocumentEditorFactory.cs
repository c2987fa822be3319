namespace Melrotra.Dcml.Editing
{
    /// <summary>
    /// Creates an <see cref="IDocumentEditor"/>
    /// </summary>
    public interface IDocumentEditorFactory
    {
        /// <summary>
        /// Creates the <see cref="IDocumentEditor"/>
        /// </summary>
        /// <returns>The created <see cref="IDocumentEditor"/></returns>
        IDocumentEditor Create();
    }
}
