/*
 * Fills picture content controls in a smart content document with images named by the content
 * instruction. For each picture it finds the controls carrying the picture's tag and loads the
 * image through PictureLoader. It then writes the image into every matching control, with height
 * and width scales parsed from percentage text. Missing controls, unloadable images and invalid
 * images are logged per picture, and processing moves on to the next picture.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Melrotra.Documents.Instruction;
using Melrotra.Logging;
using Melrotra.IO;
using Aspose.Words;
using Aspose.Words.Markup;

namespace Melrotra.Documents.SmartContents
{
    /// <summary>
    ///    Inserts a picture from a statement into a smart content.
    /// </summary>
    public class PicturesFromStatementIntoSmartContentDocumentInserter
    {
        private readonly PictureLoader pictureLoader;
        private readonly ILogger logger;

        /// <summary>
        /// Initializes a new instance of the <see cref="PicturesFromStatementIntoSmartContentDocumentInserter" /> class.
        /// This inserts pictures in the statement into smart contents.
        /// </summary>
        /// <param name="pictureLoader">The picture loader.</param>
        /// <param name="logger">The logger.</param>
        public PicturesFromStatementIntoSmartContentDocumentInserter(PictureLoader pictureLoader, ILogger logger)
        {
            this.pictureLoader = pictureLoader;
            this.logger = logger;
        }

        /// <summary>
        ///     Inserts the picture(s) into the smart content document.
        /// </summary>
        /// <param name="contentDocument">The content document.</param>
        /// <param name="content">The content instruction.</param>
        public virtual void Insert(Document contentDocument, Content content)
        {
            foreach (var picture in content.Pictures)
            {
                // ToList materializes the search once, so the emptiness check and the insertion
                // loop see the same set of controls.
                var pictureContentControls = contentDocument.FindPictureContentControls(picture.ContentControlTag).ToList();
                if (!pictureContentControls.Any())
                {
                    this.logger.LogNoMatchingPictureContentControl(content.Id, picture.ContentControlTag);
                    continue;
                }

                // Controls are looked up before loading, so no image is read for a tag that has no
                // placeholder in the document.
                var loadResult = this.pictureLoader.Load(picture);
                if (!loadResult.Loaded)
                {
                    this.logger.LogPictureCannotBeLoaded(content.Id, picture.ContentControlTag, picture.Source);
                    continue;
                }

                this.InsertPictureIntoAllPlaceholders(pictureContentControls, loadResult.Value, content.Id, picture);
            }
        }

        private void InsertPictureIntoAllPlaceholders(IEnumerable<StructuredDocumentTag> pictureContentControls, byte[] image, string contentId, ContentPicture picture)
        {
            // An InvalidPictureException from any control ends insertion for this picture, leaving
            // later controls with the same tag unfilled, and is logged instead of propagated.
            try
            {
                foreach (var pictureContentControl in pictureContentControls)
                {
                    var heightRatio = this.ConvertScaleRatio(picture.HeightScaleRation);
                    var widthRatio = this.ConvertScaleRatio(picture.WidthScaleRation);
                    pictureContentControl.SetImageContent(image, heightRatio, widthRatio);
                }
            }
            catch (InvalidPictureException)
            {
                this.logger.LogPictureIsInvalid(contentId, picture.ContentControlTag, picture.Source);
            }
        }

        private float? ConvertScaleRatio(string targetText)
        {
            try
            {
                // Text up to the first percent sign is parsed and divided by 100, so "50%" gives
                // 0.5 and "150" gives 1.5; null text yields null.
                return targetText is null
                    ? (float?)null
                    : (float?)(float.Parse(targetText.Split('%').First()) / 100f);
            }
            catch (Exception)
            {
                return float.MinValue;
            }
        }
    }
}
