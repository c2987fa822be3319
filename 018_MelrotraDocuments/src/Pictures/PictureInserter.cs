/*
 * Builds a new image shape at the document builder's position from a loaded picture and places it
 * as the metadata describes. The size comes from the load result in millimeters. The unit
 * converter computes the top and left offsets from the metadata's offset, unit, alignment and
 * relative-to, together with the picture and page size. The relative-to strings also pick the
 * library's anchoring frames.
 */
using Aspose.Words;
using Aspose.Words.Drawing;

namespace Melrotra.Documents.Pictures
{
    public class PictureInserter
    {
        private readonly UnitConverter unitConverter;

        public PictureInserter(UnitConverter unitConverter)
        {
            this.unitConverter = unitConverter;
        }

        // This inserts the picture on the location where is was already present (inserts into the parent paragraph of the shape).
        public virtual void InsertIntoDocument(
            PictureMetadata pictureMetadata,
            string shapeName,
            DocumentBuilder documentBuilder,
            LoadPictureResult loadPictureResult)
        {
            // Reading PictureSize throws for a not-loaded result, so only loaded results may be
            // passed in.
            var pictureSize = loadPictureResult.PictureSize;

            var shape = documentBuilder.InsertImage(loadPictureResult.Picture);
            shape.BehindText = true;
            shape.Name = shapeName;
            shape.AnchorLocked = true;
            // Millimeters become points at 72 per inch, so 25 mm gives about 70.87 points.
            shape.Height = ConvertUtil.MillimeterToPoint(loadPictureResult.PictureSize.Height);
            shape.Width = ConvertUtil.MillimeterToPoint(loadPictureResult.PictureSize.Width);
            
            shape.Top = unitConverter.ConvertTopToPoints(
                pictureMetadata.VerticalPosition.UnitOfVerticalOffset,
                pictureMetadata.VerticalPosition.VerticalOffset,
                pictureSize.Height,
                documentBuilder.PageSetup.PageHeight,
                pictureMetadata.VerticalPosition.VerticalAlignment,
                pictureMetadata.VerticalPosition.VerticalRelativeTo);
            shape.Left = unitConverter.ConvertLeftToPoints(
                pictureMetadata.HorizontalPosition.UnitOfHorizontalOffset,
                pictureMetadata.HorizontalPosition.HorizontalOffset,
                pictureSize.Width,
                documentBuilder.PageSetup.PageWidth,
                pictureMetadata.HorizontalPosition.HorizontalAlignment,
                pictureMetadata.HorizontalPosition.HorizontalRelativeTo);
            
            shape.RelativeHorizontalPosition = PictureMetadataConverter.ConvertToAsposeHorizontalPosition(
                pictureMetadata.HorizontalPosition.HorizontalRelativeTo);
            shape.RelativeVerticalPosition = PictureMetadataConverter.ConvertToAsposeVerticalPosition(
                pictureMetadata.VerticalPosition.VerticalRelativeTo);
            // No wrapping together with BehindText keeps the picture floating behind the text
            // instead of pushing the text aside.
            shape.WrapType = WrapType.None;
        }
    }
}
