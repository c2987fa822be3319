/*
 * Swaps an existing shape for a picture loaded from the metadata's source, keeping the shape's
 * name and paragraph. If the picture cannot be loaded, the original shape stays as it is.
 */
using Aspose.Words;
using Aspose.Words.Drawing;
using Melrotra.IO;

namespace Melrotra.Documents.Pictures
{
    public class PictureReplacer
    {
        private readonly RuntimeContainerDependency<Document> document;
        private readonly PictureLoader pictureLoader;
        private readonly PictureInserter pictureInserter;

        public PictureReplacer(RuntimeContainerDependency<Document> document, PictureLoader pictureLoader, PictureInserter pictureInserter)
        {
            this.document = document;
            this.pictureLoader = pictureLoader;
            this.pictureInserter = pictureInserter;
        }

        public virtual void ReplacePicture(Shape shape, PictureMetadata pictureMetadata)
        {
            var loadResult = pictureLoader.Load(pictureMetadata.Source);
            if (!loadResult.Loaded)
            {
                return;
            }

            var documentBuilder = new DocumentBuilder(document.Value);
            // The builder is positioned before the shape is removed, because a removed shape no
            // longer has a parent paragraph to move to.
            documentBuilder.MoveTo(shape.ParentParagraph);

            var shapeName = shape.Name;
            shape.Remove();
            
            pictureInserter.InsertIntoDocument(
                pictureMetadata,
                shapeName,
                documentBuilder,
                loadResult);
        }
    }
}
