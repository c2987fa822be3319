/*
 * Saves documents as .dotx templates with ISO 29500:2008 Transitional compliance, for the save
 * formats "dotx" and "dotx2010". The actual stream writing is in FileSaver.Save.
 */
using Aspose.Words.Saving;

namespace Melrotra.Dcml.Delivering.Saving
{
    public class Dotx2010Saver : FileSaver, IDocumentSaver
    {
        public Dotx2010Saver(ISaveOptionsApplier saveOptionsApplier) : base(saveOptionsApplier)
        {
        }

        public bool SupportsSaveFormat(string saveFormat)
        {
            // Matching ignores case, so "DOTX" matches; a null format throws a
            // NullReferenceException.
            return saveFormat.ToLowerInvariant() == "dotx" || saveFormat.ToLowerInvariant() == "dotx2010";
        }

        protected override SaveOptions CreateSaveOptions()
        {
            return new OoxmlSaveOptions { SaveFormat = Aspose.Words.SaveFormat.Dotx, Compliance = OoxmlCompliance.Iso29500_2008_Transitional };
        }
    }
}
