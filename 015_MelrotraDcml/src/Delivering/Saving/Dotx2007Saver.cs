/*
 * Saver for the format name dotx2007, matched case-insensitively, that writes a DOTX template with
 * ECMA-376 2006 compliance through Aspose.Words.
 */
using Aspose.Words.Saving;
using Melrotra.IO;

namespace Melrotra.Dcml.Delivering.Saving
{
    public class Dotx2007Saver : FileSaver, IDocumentSaver
    {
        public Dotx2007Saver(ISaveOptionsApplier saveOptionsApplier)
            : base (saveOptionsApplier)
        {
        }

        public bool SupportsSaveFormat(string saveFormat)
        {
            // Any other format name, such as plain dotx, is not accepted by this saver.
            return saveFormat.ToLowerInvariant() == "dotx2007";
        }

        protected override SaveOptions CreateSaveOptions()
        {
            return new OoxmlSaveOptions { SaveFormat = Aspose.Words.SaveFormat.Dotx, Compliance = OoxmlCompliance.Ecma376_2006 };
        }
    }
}
