using Melrotra.IO;
using AsposeDocument = Aspose.Words.Document;

namespace Melrotra.Dcml.Delivering
{
    /// <summary>
    /// A save strategy for an aspose document
    /// </summary>
    public interface IDocumentSaver
    {
        /// <summary>
        /// Determines whether this save strategy supports the specified save format.
        /// </summary>
        /// <param name="saveFormat">An output format</param>
        /// <returns><c>true</c> if the strategy supports the specified save format; otherwise, <c>false</c>.</returns>
        bool SupportsSaveFormat(string saveFormat);

        /// <summary>
        /// Saves the specified document.
        /// </summary>
        /// <param name="document">The document to be saved.</param>
        /// <param name="fileFormatOptions">File format specific configuration for saving.</param>
        /// <returns>The saved document.</returns>
        File Save(AsposeDocument document, string fileFormatOptions);
    }
}
