/*
 * Derives a picture size from its file name: the last two dot-separated parts before the extension
 * are height and width, each divided by 10.
 */
using System.IO;
using System.Linq;

namespace Melrotra.Documents.Pictures
{
    public class PictureSizeReader
    {
        private const int Divider = 10;

        public virtual PictureSize GetSize(string picturePath)
        {
            var pictureFileName = Path.GetFileNameWithoutExtension(picturePath);
            var pictureSplitted = pictureFileName.GuardedDereference(x => x.Split('.')).ToArray();

            // For example, "logo.400.250.png" gives height 40 and width 25; a name without two
            // numeric trailing parts throws.
            var width = double.Parse(pictureSplitted[pictureSplitted.Length - 1]);
            var height = double.Parse(pictureSplitted[pictureSplitted.Length - 2]);

            return new PictureSize(height / Divider, width / Divider);
        }
    }
}
