/*
 * Encodes images as PNG bytes converted to a Melrotra file, and keeps one 1×1 bitmap encoded that
 * way as a shared empty picture.
 */
namespace Melrotra.Documents
{
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.IO;
    using File = Melrotra.IO.File;

    public static class ImageExtensionMethods
    {
        public static File ToFile(this Image image)
        {
            using (var memoryStream = new MemoryStream())
            {
                image.Save(memoryStream, ImageFormat.Png);
                return (File)memoryStream.ToArray();
            }
        }

        public static readonly File EmptyImage = new Bitmap(1, 1).ToFile();
    }
}
