/*
 * Loads the document of a smart content for one language from its archive. The entry
 * Content\<LCID>.doc for the language's culture is extracted as a stream, read into an
 * Aspose.Words document, and stripped of the zOawContent bookmark before being returned.
 */
using System.IO;
using Appccelerate.IO;
using Aspose.Words;
using Melrotra.Compression;
using Melrotra.Languages;

namespace Melrotra.Documents.SmartContents
{
    public class SmartContentExtractor
    {
        public const string ContentFolder = @"Content\";
        public const string DocumentContentExtension = ".doc";
        private const string ContentBookmarkName = "zOawContent";
        private readonly ZipFileExtractor zipFileExtractor;

        public SmartContentExtractor(ZipFileExtractor zipFileExtractor)
        {
            this.zipFileExtractor = zipFileExtractor;
        }

        public virtual Document Load(AbsoluteFilePath smartContentFilePath, Language language)
        {
            // Example: a culture with LCID 1033 selects the entry Content\1033.doc. The stream is
            // disposed when the using block ends, after the Document has been built from it.
            using (var contentFile = this.zipFileExtractor.ExtractFileAsStream(smartContentFilePath, Path.Combine(ContentFolder, language.CultureInfo.LCID + DocumentContentExtension)))
            {
                var asposeDocument = new Document(contentFile);

                RemoveBookmarkIfPresent(asposeDocument);

                return asposeDocument;
            }
        }

        private static void RemoveBookmarkIfPresent(Document asposeDocument)
        {
            var bookmark = asposeDocument.Range.Bookmarks[ContentBookmarkName];

            bookmark?.Remove();
        }
    }
}
