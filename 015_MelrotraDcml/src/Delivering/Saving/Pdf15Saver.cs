/*
 * Saves documents as PDF 1.5 for the save formats "pdf15" and "pdf", matched case-insensitively,
 * so a bare "pdf" request lands here.
 */
using Aspose.Words.Saving;

namespace Melrotra.Dcml.Delivering.Saving
{
    public class Pdf15Saver : FileSaver, IDocumentSaver
    {
        public Pdf15Saver(ISaveOptionsApplier saveOptionsApplier) : base(saveOptionsApplier)
        {
        }

        public bool SupportsSaveFormat(string saveFormat)
        {
            return saveFormat.ToLowerInvariant() == "pdf15" || saveFormat.ToLowerInvariant() == "pdf";
        }

        protected override SaveOptions CreateSaveOptions()
        {
            return new PdfSaveOptions
            {
                Compliance = PdfCompliance.Pdf15
            };
        }
    }
}
