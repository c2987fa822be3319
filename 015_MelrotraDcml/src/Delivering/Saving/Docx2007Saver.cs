/*
 * Saver for the format name docx2007, matched case-insensitively, that writes a DOCX file with
 * ECMA-376 2006 compliance through Aspose.Words.
 */
using Appccelerate.IO;
using Aspose.Words.Saving;
using Melrotra.IO;

namespace Melrotra.Dcml.Delivering.Saving
{
    public class Docx2007Saver : FileSaver, IDocumentSaver
    {
        public Docx2007Saver(ISaveOptionsApplier saveOptionsApplier)
            : base (saveOptionsApplier)
        {
        }

        public bool SupportsSaveFormat(string saveFormat)
        {
            // Plain docx does not match here; Docx2010Saver accepts it.
            return saveFormat.ToLowerInvariant() == "docx2007";
        }

        protected override SaveOptions CreateSaveOptions()
        {
            return new OoxmlSaveOptions { SaveFormat = Aspose.Words.SaveFormat.Docx, Compliance = OoxmlCompliance.Ecma376_2006 };
        }
    }
}
