/*
 * Base for the format savers. Save asks the subclass for fresh SaveOptions and lets the applier
 * overlay the caller's option string. It then writes the Aspose document into memory and returns
 * the bytes as a File.
 */
using System.IO;
using Melrotra.IO;
using Aspose.Words;
using Aspose.Words.Saving;
using File = Melrotra.IO.File;

namespace Melrotra.Dcml.Delivering.Saving
{
    public abstract class FileSaver
    {
        private readonly ISaveOptionsApplier saveOptionsApplier;

        protected FileSaver(ISaveOptionsApplier saveOptionsApplier)
        {
            this.saveOptionsApplier = saveOptionsApplier;
        }

        public File Save(Document document, string fileFormatOptions)
        {
            using (var outputStream = new MemoryStream())
            {
                SaveOptions saveOptions = CreateSaveOptions();
                // Runs after CreateSaveOptions, so values in the option string override the
                // subclass defaults, e.g. its Compliance setting.
                saveOptionsApplier.ApplyAdditionalOptions(saveOptions, fileFormatOptions);

                document.Save(outputStream, saveOptions);
                // The byte array becomes a File through a conversion defined on File. The stream
                // is disposed after ToArray has copied it.
                return outputStream.ToArray();
            }
        }

        protected abstract SaveOptions CreateSaveOptions();
    }
}
