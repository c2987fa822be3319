using Melrotra.Documents.DocumentProcessing;

namespace Melrotra.Dcml.Delivering
{
    /// <summary>
    /// A deliverer for <see cref="DocumentWithOutputTargets"/>
    /// </summary>
    public interface IDocumentDeliverer
    {
        /// <summary>
        /// Deliver the given <paramref name="documentWithOutputTargets"/> according to the DeliverFormat
        /// (Eg. in a printer, email, ...)
        /// </summary>
        /// <param name="documentWithOutputTargets">The documentWithOutputTargets to be delivered</param>
        void Deliver(DocumentWithOutputTargets documentWithOutputTargets);
    }
}
