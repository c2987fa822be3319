/*
 * Reads the SmartContents part of a statement's XML into the statement object. Parse first applies
 * any top-level ContentControls, both plain texts and pictures, directly to the statement. It then
 * turns each Content element under Contents into a Content object holding its id, bookmark,
 * language, pictures and plain texts. Incomplete picture or plain-text controls are logged through
 * the warning helpers and skipped, and parsing goes on. Picture sizes start at a 100% scale when
 * no Size/Scale element is given.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using Aspose.Words;
using Melrotra.Dcml.Instruction;
using Melrotra.Dcml.Parsing;
using Melrotra.Documents.Instruction;
using Melrotra.Languages;
using Melrotra.Logging;


namespace Melrotra.Dcml.SmartContents
{
    public class ContentsParsingStep:IStatementParsingStep<IModifiableStatement>
    {
        /// <summary>
        /// Used for both width and height whenever a picture has no Size element or no Scale
        /// element inside it.
        /// </summary>
        private const string DefaultScaleRatio = "100%";
        private readonly ILogger logger;
    
        public ContentsParsingStep(ILogger logger)
        {
            this.logger = logger;
        }

        /// <summary>
        /// Content controls are applied before the null check on Contents, so a statement that has
        /// only ContentControls still gets them.
        /// </summary>
        public void Parse(XElement statementElement, IModifiableStatement statement)
        {
            var contents = statementElement.ContentsElement();
            var contentControlsElement = statementElement.ContentControlsElement();

            AddContentControlsToInstruction(statement, contentControlsElement);

            if (contents == null)
            {
                return;
            }
            
            AddContentsToInstruction(statement, contents);
        }
    
        private void AddContentsToInstruction(IModifiableStatement statement, XElement contentsElement)
        {
            foreach (var contentElement in contentsElement.ContentElements())
            {
                Content content = ParseContent(contentElement);
                statement.AddContent(content);
            }
        }

        private void AddContentControlsToInstruction(IModifiableStatement statement,
                                                     XElement contentControlsElement)
        {
            if (contentControlsElement == null)
            {
                return;
            }

            // The controls are wrapped in a new Content element because ParsePictures and
            // ParsePlainTexts look for a ContentControls child of the element they receive. An
            // empty content id is passed because these controls belong to no Content, so their
            // skip warnings show an empty id.
            var contentElement = new XElement("Content", contentControlsElement);

            var plainTexts = ParsePlainTexts(contentElement, string.Empty);
            var pictures = ParsePictures(contentElement, string.Empty);

            // Plain texts and pictures are set in two separate calls, one for each element type.
            statement.SetContentControls(plainTexts);
            statement.SetContentControls(pictures);
        }

        private Content ParseContent(XElement contentElement)
        {
            // The id is also handed to the picture and plain-text parsers so their skip warnings
            // name this content; the last constructor argument is always null here.
            var contentId = contentElement.IdElement().OptimisticDereference(e => e.Value);
            return new Content(
                                    contentId,
                                    contentElement.BookmarkValue(),
                                    contentElement.LanguageValue(),
                                    ParsePictures(contentElement, contentId),
                                    ParsePlainTexts(contentElement, contentId),
                                    null);
        }

        private IEnumerable<ContentPicture> ParsePictures(XElement contentElement, string contentId)
        {
            var pictures = new List<ContentPicture>();
            var contentControlsElement = contentElement.ContentControlsElement();
            
            if (contentControlsElement == null)
            {
                return pictures;
            }

            foreach (var pictureElement in contentControlsElement.ContentPictureElements())
            {
                var tag = pictureElement.ContentControlTagElement();
                var source = pictureElement.ContentPictureSourceElement();
                var binaryData = pictureElement.ContentPictureBinaryDataElement();
                ParsePictureSizes(pictureElement, out string width, out string height);
                bool hasSource = source != null;
                bool hasBinaryData = binaryData != null;

                // A picture is kept only if it has a Tag and at least one of Source or BinaryData.
                // For example, Tag plus BinaryData alone is accepted, while Source without a Tag
                // is logged and skipped.
                if (tag == null || (!hasSource && !hasBinaryData))
                {
                    logger.LogPictureSkipped(contentId, tag.OptimisticDereference(e => e.Value), source.OptimisticDereference(e => e.Value));
                    continue;
                }

                var picture = new ContentPicture(tag.OptimisticDereference(e => e.Value), source.OptimisticDereference(e => e.Value), binaryData.OptimisticDereference(e => e.Value), height, width);
                pictures.Add(picture);
            }

            return pictures;
        }

        /// <summary>
        /// Width and height start at 100% and stay there only when Size or Scale is missing. Once
        /// Scale exists, each dimension is replaced by ValueOrDefault of its element, even when
        /// that Width or Height element is absent.
        /// </summary>
        private void ParsePictureSizes(XElement pictureElement, out string width, out string height)
        {
            width = DefaultScaleRatio;
            height = DefaultScaleRatio;

            var sizeElement = pictureElement.ContentPictureSizeElement();
            if (sizeElement == null)
            {
                return;
            }

            var scaleElement = sizeElement.ContentPictureScaleElement();
            if (scaleElement == null)
            {
                return;
            }

            var widthElement = scaleElement.ContentPictureWidthElement();
            width = widthElement.ValueOrDefault();

            var heightElement = scaleElement.ContentPictureHeightElement();
            height = heightElement.ValueOrDefault();
        }

        private IEnumerable<ContentPlainText> ParsePlainTexts(XElement contentElement, string contentId)
        {
            var plainTexts = new List<ContentPlainText>();
            var contentControlsElement = contentElement.ContentControlsElement();
            if (contentControlsElement == null)
            {
                return plainTexts;
            }

            foreach (var plainTextElement in contentControlsElement.ContentPlainTextElements())
            {
                var tag = plainTextElement.ContentControlTagElement();
                var text = plainTextElement.ContentPlainTextTextElement();

                // A plain text needs both a Tag and a Text element; otherwise a warning naming the
                // content id is logged and the element is dropped.
                if (tag != null && text != null)
                {
                    var plainText = new ContentPlainText(tag.OptimisticDereference(e => e.Value), text.OptimisticDereference(e => e.Value));
                    plainTexts.Add(plainText);
                }
                else
                {
                    logger.LogPlainTextSkipped(contentId);
                }
            }

            return plainTexts;
        }
    }
}
