/*
 * Collects picture metadata for one document. Entries keep the order they were added in and
 * duplicates are kept. PictureMetadata returns the same list, so later additions show through.
 */
using System.Collections.Generic;

namespace Melrotra.Documents.Pictures.DocumentConfigurations
{
    public class DocumentConfiguration : IDocumentConfiguration
    {
        private readonly IList<PictureMetadata> pictureMetadata;

        public DocumentConfiguration()
        {
            pictureMetadata = new List<PictureMetadata>();
        }

        public IEnumerable<PictureMetadata> PictureMetadata { get { return pictureMetadata; } }

        public void AddPictureMetadata(PictureMetadata metadata)
        {
            pictureMetadata.Add(metadata);
        }
    }
}
