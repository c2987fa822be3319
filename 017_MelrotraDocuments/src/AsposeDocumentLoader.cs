/*
 * Turns a Melrotra file's bytes into an Aspose.Words document, always parsing them as DOCX without
 * format detection, and returns null when no file is passed.
 */
namespace Melrotra.Documents
{
    using System.IO;
    using Aspose.Words;
    using File = Melrotra.IO.File;

    public class AsposeDocumentLoader
    {
        public virtual Document LoadFrom(File file)
        {
            if (file == null)
            {
                return null;
            }

            using (var fileStream = new MemoryStream((byte[])file))
            {
                var loadOptions = new LoadOptions { LoadFormat = LoadFormat.Docx };
                return new Document(fileStream, loadOptions);
            }
        }
    }
}
