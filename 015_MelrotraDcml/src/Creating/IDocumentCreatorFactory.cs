namespace Melrotra.Dcml.Creating
{
    /// <summary>
    /// Creates an <see cref="IDocumentCreator"/>
    /// </summary>
    public interface IDocumentCreatorFactory
    {
        /// <summary>
        /// Creates the <see cref="IDocumentCreator"/>
        /// </summary>
        /// <returns>The created <see cref="IDocumentCreator"/></returns>
        IDocumentCreator Create();
    }
}
