/*
 * Finds content controls by tag and type anywhere in a document and fills them. Plain text
 * controls get text in their first run; picture controls get image bytes and a new size.
 * SetImageContent marks a given but out-of-range scale ratio as float.MinValue and an absent one
 * as null, and the mix of the two picks how the shape is sized. Any failure while setting or
 * sizing the picture is rethrown as InvalidPictureException carrying the bytes.
 */
namespace Melrotra.Documents
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Aspose.Words;
    using Aspose.Words.Drawing;
    using Aspose.Words.Markup;
    using File = Melrotra.IO.File;

    public static class ContentControlsInAsposeDocumentExtensionMethods
    {
        /// <summary>
        /// Ratios below MinScaleRatio or above MaxScaleRatio are replaced by float.MinValue before
        /// sizing.
        /// </summary>
        private const double MinScaleRatio = 0;
        private const double MaxScaleRatio = 106.75;

        private const double DefaultScaleRatio = 1.0;

        public static IReadOnlyCollection<StructuredDocumentTag> FindPictureContentControls(this Document document, string contentControlTag)
            => document.FindContentControl(contentControlTag, SdtType.Picture);

        public static IReadOnlyCollection<StructuredDocumentTag> FindPlainTextContentControls(this Document document, string contentControlTag)
            => document.FindContentControl(contentControlTag, SdtType.PlainText);

        public static IReadOnlyCollection<StructuredDocumentTag> FindRichTextContentControls(this Document document, string contentControlTag)
            => document.FindContentControl(contentControlTag, SdtType.RichText);

        /// <summary>
        /// Clears the placeholder flag, then writes into the first run found at any depth, using
        /// the control's contents font style.
        /// </summary>
        public static void SetText(this StructuredDocumentTag plainTextContentControl, string text)
        {
            plainTextContentControl.IsShowingPlaceholderText = false;
            var run = (Run)plainTextContentControl.GetChild(NodeType.Run, index: 0, isDeep: true);
            run.Text = text;
            run.Font.Style = plainTextContentControl.ContentsFont.Style;
        }

        /// <summary>
        /// Puts a new paragraph holding one empty run at the start of the control.
        /// </summary>
        public static void AddParagraphWithEmptyRun(this StructuredDocumentTag contentControl)
        {
            var paragraph = new Paragraph(contentControl.Document);
            var emptyRun = new Run(contentControl.Document);
            paragraph.PrependChild(emptyRun);
            contentControl.PrependChild(paragraph);
        }

        /// <summary>
        /// Uses the shared 1×1 PNG from ImageExtensionMethods.
        /// </summary>
        public static void SetEmptyImage(this StructuredDocumentTag pictureContentControl)
            => pictureContentControl.SetImageContent(ImageExtensionMethods.EmptyImage);

        public static void SetImageContent(this StructuredDocumentTag pictureContentControl, File image, float? heightScaleRatio = 1f, float? widthScaleRatio = 1f)
        {
            pictureContentControl.IsShowingPlaceholderText = false;
            var shape = (Shape)pictureContentControl.GetChild(NodeType.Shape, index: 0, isDeep: true);
            try
            {
                shape.ImageData.ImageBytes = (byte[])image;

                var imageSize = shape.ImageData.ImageSize;

                if (heightScaleRatio.HasValue && heightScaleRatio > float.MinValue && (heightScaleRatio < MinScaleRatio || heightScaleRatio > MaxScaleRatio))
                {
                    heightScaleRatio = float.MinValue;
                }

                if (widthScaleRatio.HasValue && widthScaleRatio > float.MinValue && (widthScaleRatio < MinScaleRatio || widthScaleRatio > MaxScaleRatio))
                {
                    widthScaleRatio = float.MinValue;
                }

                // Pixels become points at 72 per inch: 960 pixels at 96 dpi give 720 points.
                var imageWidthInPoints = (float)(72.0 / imageSize.HorizontalResolution * imageSize.WidthPixels);
                var imageHeightInPoints = (float)(72.0 / imageSize.VerticalResolution * imageSize.HeightPixels);

                var width = (float)shape.Width;
                var height = (float)shape.Height;

                if (heightScaleRatio == null && !IsValidInput(widthScaleRatio))
                {
                    // The shape's width is kept and the height follows the image aspect: width 200
                    // with a 400×300 point image gives 150.
                    height = width * imageHeightInPoints / imageWidthInPoints;
                }

                else if (heightScaleRatio.Equals(float.MinValue) && widthScaleRatio == null)
                {
                    // The height ratio was rejected and no width ratio was given, so the shape's
                    // height is kept and the width follows the aspect.
                    width = height * imageWidthInPoints / imageHeightInPoints;
                }

                else if (!IsValidInput(heightScaleRatio) && IsValidInput(widthScaleRatio))
                {
                    // Only the width ratio is valid, so it scales both sides: 0.5 on a 400×300
                    // point image gives 200×150.
                    heightScaleRatio = widthScaleRatio;
                    width = (float)(imageWidthInPoints * (widthScaleRatio ?? DefaultScaleRatio));
                    height = (float)(imageHeightInPoints * (heightScaleRatio ?? DefaultScaleRatio));
                }

                else if (IsValidInput(heightScaleRatio) && !IsValidInput(widthScaleRatio))
                {
                    // Only the height ratio is valid, so it also serves as the width ratio.
                    widthScaleRatio = heightScaleRatio;
                    width = (float)(imageWidthInPoints * (widthScaleRatio ?? DefaultScaleRatio));
                    height = (float)(imageHeightInPoints * (heightScaleRatio ?? DefaultScaleRatio));
                }

                else if (IsValidInput(heightScaleRatio) && IsValidInput(widthScaleRatio))
                {
                    width = (float)(imageWidthInPoints * (widthScaleRatio ?? DefaultScaleRatio));
                    height = (float)(imageHeightInPoints * (heightScaleRatio ?? DefaultScaleRatio));
                }

                // When no branch above matched, for example both ratios were rejected, the shape
                // keeps its current size.
                shape.Bounds = new System.Drawing.RectangleF(0, 0, width, height);
            }
            catch (Exception ex)
            {
                throw new InvalidPictureException("The image was not a valid picture", (byte[])image, ex);
            }
        }

        /// <summary>
        /// A ratio counts as valid when it is given and is not the rejection marker.
        /// </summary>
        private static bool IsValidInput(float? value) => value.HasValue && !value.Equals(float.MinValue);

        /// <summary>
        /// Searches the whole document; the tag must match exactly, and the result is an empty list
        /// when nothing matches.
        /// </summary>
        private static IReadOnlyCollection<StructuredDocumentTag> FindContentControl(this Document document, string contentControlTag, SdtType contentControlType)
            => document.GetChildNodes(NodeType.StructuredDocumentTag, true)
                .Cast<StructuredDocumentTag>()
                .Where(a => a.Tag == contentControlTag && a.SdtType == contentControlType)
                .ToList();
    }
}
