/*
 * Replaces pictures in the current Aspose document as described by the picture metadata in its
 * configuration. For each metadata entry it finds the shape whose Name equals the entry's Id and
 * passes both to PictureReplacer; entries with no such shape are skipped silently.
 */
using Aspose.Words;
using Aspose.Words.Drawing;
using System.Collections.Generic;
using System.Linq;
using Melrotra.Documents.Pictures.DocumentConfigurations;

namespace Melrotra.Documents.Pictures.Updating
{
	public class PicturesUpdater : IPicturesUpdater
	{
		private readonly RuntimeContainerDependency<Document> document;
		private readonly PictureReplacer pictureReplacer;
		private readonly DocumentConfigurationReader documentConfigurationReader;

		public PicturesUpdater(RuntimeContainerDependency<Document> document, PictureReplacer pictureReplacer, DocumentConfigurationReader documentConfigurationReader)
		{
			this.document = document;
			this.pictureReplacer = pictureReplacer;
			this.documentConfigurationReader = documentConfigurationReader;
		}

		public void UpdatePictures()
		{
			IEnumerable<PictureMetadata> pictureMetadataSets = this.documentConfigurationReader.ReadDocumentConfiguration().PictureMetadata;
			foreach (var pictureMetadata in pictureMetadataSets)
			{
				Shape shape = this.GetShapeWithId(pictureMetadata.Id);

				if (shape != null)
				{
					this.pictureReplacer.ReplacePicture(shape, pictureMetadata);
				}
			}
		}

		private Shape GetShapeWithId(string id)
		{
			// The deep search covers shapes at every nesting level, and SingleOrDefault throws
			// InvalidOperationException when two shapes share the name.
			return (Shape)this.document.Value.GetChildNodes(NodeType.Shape, true).ToArray().SingleOrDefault(shape => ((Shape)shape).Name == id);
		}
	}
}
