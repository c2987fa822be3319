/*
 * Saver for the format names docx2010 and plain docx, matched case-insensitively, that writes a
 * DOCX file with ISO 29500:2008 Transitional compliance through Aspose.Words.
 */
using Aspose.Words.Saving;

namespace Melrotra.Dcml.Delivering.Saving
{
    public class Docx2010Saver : FileSaver, IDocumentSaver
    {
        public Docx2010Saver(ISaveOptionsApplier saveOptionsApplier)
            : base (saveOptionsApplier)
        {
        }

        public bool SupportsSaveFormat(string saveFormat)
        {
            // Because plain docx matches here, no other saver may also accept it, or the
            // single-match lookup in DocumentDeliverer throws.
            return saveFormat.ToLowerInvariant() == "docx2010" || saveFormat.ToLowerInvariant() == "docx";
        }

        protected override SaveOptions CreateSaveOptions()
        {
            return new OoxmlSaveOptions { SaveFormat = Aspose.Words.SaveFormat.Docx, Compliance = OoxmlCompliance.Iso29500_2008_Transitional };
        }
    }
}
