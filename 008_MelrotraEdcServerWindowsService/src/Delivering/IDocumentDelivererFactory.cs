using Melrotra.Dcml.Delivering;
using Melrotra.Dcml.Delivering.Download;
using Melrotra.Dcml.TemporaryFile.Saving;
using Melrotra.Documents;
using Melrotra.IO.PathResolving.Resolving;

namespace Melrotra.EdcServer.WindowsService.Delivering
{
    /// <summary>
    /// Factory for document deliverer.
    /// </summary>
    public interface IDocumentDelivererFactory
    {
        /// <summary>
        /// Create a new document deliverer.
        /// </summary>
        /// <param name="pathResolver">Path resolver used by the application.</param>
        /// <param name="temporaryFileSaver">Used to save the document temporarily.</param>
        /// <param name="tokenGenerator">Used to generate token.</param>
        /// <param name="statementMetadata">The statement meta data.</param>
        /// <param name="documentOpener">Opens the given document path.</param>
        IDocumentDeliverer Create(IPathResolver pathResolver, ITemporaryFileSaver temporaryFileSaver, ITokenGenerator tokenGenerator, StatementMetadata statementMetadata, IDocumentOpener documentOpener);
    }
}
