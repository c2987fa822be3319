/*
 * Holds a picture's height and width, which the picture code treats as millimeters.
 */
namespace Melrotra.Documents.Pictures
{
    public class PictureSize
    {
        public PictureSize(double height, double width)
        {
            Height = height;
            Width = width;
        }

        public double Height { get; private set; }

        public double Width { get; private set; }
    }
}
