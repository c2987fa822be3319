/*
 * Builds the data for inserting a Word document as smart content. The file is read through the
 * file system, turned into an Aspose document, and paired with an insertion bookmark and tag/text
 * pairs taken from the content instruction. Insertion is fixed to appending without formatting,
 * and no font is passed.
 */
using System.Collections.Generic;
using System.Linq;
using Melrotra.Documents.Instruction;
using Melrotra.IO;
using Aspose.Words;
using Appccelerate.IO;

namespace Melrotra.Documents.SmartContents
{
    /// <summary>
    ///     Loads a Docx smart content.
    /// </summary>
    public class DocxSmartContentLoader : ISmartContentLoader
    {
        private readonly IFileSystem fileSystem;
        private readonly AsposeDocumentLoader asposeDocumentLoader;

        /// <summary>
        ///     Initializes a new instance of a <see cref="DocxSmartContentLoader" /> class.
        /// </summary>
        public DocxSmartContentLoader(IFileSystem fileSystem, AsposeDocumentLoader asposeDocumentLoader)
        {
            this.fileSystem = fileSystem;
            this.asposeDocumentLoader = asposeDocumentLoader;
        }

        /// <summary>
        ///     Loads the smart content at the specified path.
        /// </summary>
        /// <param name="smartContentPath">The content path.</param>
        /// <param name="content">The content.</param>
        public LoadSmartContentResult Load(AbsoluteFilePath smartContentPath, Content content)
        {
            var contentDocument = this.LoadDocument(smartContentPath);

            // A bookmark set on the instruction wins; otherwise the fixed bookmark name "Text" is
            // used, so this loader never returns a not-loaded result for lack of a bookmark.
            var insertionBookmark = IdentifyInsertionBookmark(content);
            var smartContentValues = this.GetValuesFromPlainText(content.PlainTexts);

            // The final null fills the font slot, which the Owc loader fills from the content
            // instead.
            var smartContentData = new SmartContentData(
                contentDocument,
                insertionBookmark,
                InsertionMethod.Append,
                InsertionFormatting.WithoutFormatting,
                smartContentValues,
                null);
            return LoadSmartContentResult.CreateLoaded(smartContentData);
        }

        private IEnumerable<NamedValue> GetValuesFromPlainText(IEnumerable<ContentPlainText> plainTexts)
        {
            // ToList runs the projection once, so each plain text becomes exactly one NamedValue
            // keyed by its content control tag; duplicate tags stay as separate entries and an
            // empty list gives an empty result.
            return plainTexts.Select(plainText => new NamedValue(plainText.ContentControlTag, plainText.Text)).ToList();
        }

        private static string IdentifyInsertionBookmark(Content content)
        {
            if (!content.Bookmark.Set)
            {
                return "Text";
            }

            return content.Bookmark.Value;
        }

        private Document LoadDocument(AbsoluteFilePath smartContentPath)
        {
            var file = this.fileSystem.LoadFrom(smartContentPath);
            return this.asposeDocumentLoader.LoadFrom(file);
        }
    }
}
