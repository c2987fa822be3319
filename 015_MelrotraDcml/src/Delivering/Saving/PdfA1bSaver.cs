/*
 * Saves documents as PDF/A-1b, chosen only by the save format "pdfa1b", in any letter case.
 * Writing is done by FileSaver.Save.
 */
using Aspose.Words.Saving;

namespace Melrotra.Dcml.Delivering.Saving
{
    public class PdfA1bSaver : FileSaver, IDocumentSaver
    {
        public PdfA1bSaver(ISaveOptionsApplier saveOptionsApplier) : base(saveOptionsApplier)
        {
        }

        public bool SupportsSaveFormat(string saveFormat)
        {
            return saveFormat.ToLowerInvariant() == "pdfa1b";
        }

        protected override SaveOptions CreateSaveOptions()
        {
            return new PdfSaveOptions
            {
                Compliance = PdfCompliance.PdfA1b
            };
        }
    }
}
