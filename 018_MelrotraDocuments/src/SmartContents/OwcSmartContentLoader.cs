/*
 * Builds smart content data from a content package whose metadata decides where and how the
 * content is inserted. Load reads the metadata first and picks the insertion bookmark: the
 * instruction's own bookmark, else one derived from the metadata's insertion position. When no
 * bookmark results, it logs and returns a not-loaded result. Otherwise it extracts the document in
 * the content's language, falling back to the current language context. It then combines that
 * document with the tag/text pairs, the metadata's insertion method and formatting, and the
 * content font.
 */
using System.Collections.Generic;
using System.Linq;
using Melrotra.Documents.Instruction;
using Melrotra.Documents.SmartContents.Metadata;
using Melrotra.Languages;
using Aspose.Words;
using Appccelerate.IO;
using Melrotra.Logging;

namespace Melrotra.Documents.SmartContents
{
    /// <summary>
    ///     Loads a Melrotra content.
    /// </summary>
    public class OwcSmartContentLoader : ISmartContentLoader
    {
        private readonly SmartContentExtractor smartContentExtractor;
        private readonly SmartContentMetadataLoader smartContentMetadataLoader;
        private readonly ILanguageContext languageContext;
        private readonly ILogger logger;

        /// <summary>
        /// Initializes a new instance of the <see cref="OwcSmartContentLoader" /> class.
        /// </summary>
        /// <param name="smartContentExtractor">The smart content extractor</param>
        /// <param name="smartContentMetadataLoader">The smart content metadata loader</param>
        /// <param name="languageContext">The language context.</param>
        /// <param name="logger">An access Class To the ApplicationLog</param>
        public OwcSmartContentLoader(SmartContentExtractor smartContentExtractor, SmartContentMetadataLoader smartContentMetadataLoader, ILanguageContext languageContext, ILogger logger)
        {
            this.smartContentExtractor = smartContentExtractor;
            this.smartContentMetadataLoader = smartContentMetadataLoader;
            this.languageContext = languageContext;
            this.logger = logger;
        }
    

        /// <summary>
        ///     Loads the smart content at the specified path.
        /// </summary>
        /// <param name="smartContentPath">The content path.</param>
        /// <param name="content">The content.</param>
        public LoadSmartContentResult Load(AbsoluteFilePath smartContentPath, Content content)
        {
            var smartContentMetadata = this.smartContentMetadataLoader.Load(smartContentPath);

            // Resolving the bookmark before extracting the document means a package without a
            // usable position is rejected without its document ever being loaded.
            var insertionBookmark = IdentifyInsertionBookmark(content, smartContentMetadata);
            // Null only comes from ReadInsertionBookmarkFromMetadata, when the instruction has no
            // bookmark and the metadata position is neither DocumentEnd nor Bookmark; the log
            // entry names the content id.
            if (insertionBookmark is null)
            {
                this.logger.LogSmartContentWithInsertionPositionDocumentStart(content.Id);
                return LoadSmartContentResult.CreateNotLoaded();
            }

            var contentDocument = this.LoadContentDocumentInCorrectLanguage(smartContentPath, content.Language);
            var smartContentValues = this.GetValuesFromPlainText(content.PlainTexts);

            var smartContentData = new SmartContentData(
                contentDocument,
                insertionBookmark,
                smartContentMetadata.InsertionMethod,
                smartContentMetadata.InsertionFormatting,
                smartContentValues,
                content.Font);
            return LoadSmartContentResult.CreateLoaded(smartContentData);
        }

        private IEnumerable<NamedValue> GetValuesFromPlainText(IEnumerable<ContentPlainText> plainTexts)
        {
            return plainTexts.Select(plainText => new NamedValue(plainText.ContentControlTag, plainText.Text)).ToList();
        }

        private Document LoadContentDocumentInCorrectLanguage(AbsoluteFilePath smartContentPath, Optional<Language> languageOfContent)
        {
            var targetLanguage = this.IdentifyLanguageOfContent(languageOfContent);
            return this.smartContentExtractor.Load(smartContentPath, targetLanguage);
        }

        private static string ReadInsertionBookmarkFromMetadata(SmartContentMetadata smartContentMetadata)
        {
            // DocumentEnd maps to a fixed bookmark name, Bookmark to the name stored in the
            // metadata, and any other position to null, which Load treats as not loadable.
            switch (smartContentMetadata.InsertionPosition)
            {
                case InsertionPosition.DocumentEnd:
                    return "3ece8cc607844e6e9e08e100f41de785";
                case InsertionPosition.Bookmark:
                    return smartContentMetadata.InsertionBookmark;
                default:
                    return null;
            }
        }

        private Language IdentifyLanguageOfContent(Optional<Language> languageOfContent)
        {
            // An unset language on the instruction falls back to the ambient language context, so
            // extraction always receives a concrete language.
            if (!languageOfContent.Set)
            {
                return this.languageContext.Language;
            }

            return languageOfContent.Value;
        }

        private static string IdentifyInsertionBookmark(Content content, SmartContentMetadata smartContentMetadata)
        {
            // A bookmark on the instruction overrides the metadata entirely, including a position
            // that would otherwise yield null and stop the load.
            if (!content.Bookmark.Set)
            {
                return ReadInsertionBookmarkFromMetadata(smartContentMetadata);
            }

            return content.Bookmark.Value;
        }
    }
}
