/*
 * Ties a picture's id and source to its horizontal and vertical positions. The constructor stores
 * each argument as given, so a position is null if the caller passes null.
 */
namespace Melrotra.Documents.Pictures
{
    public class PictureMetadata
    {
        public PictureMetadata(string id, string source, HorizontalPosition horizontalPosition, VerticalPosition verticalPosition)
        {
            VerticalPosition = verticalPosition;
            HorizontalPosition = horizontalPosition;
            Id = id;
            Source = source;
        }

        public HorizontalPosition HorizontalPosition { get; private set; }
        public VerticalPosition VerticalPosition { get; private set; }
        public string Id { get; private set; }
        public string Source { get; private set; }
    }
}
