/*
 * Turns a picture source setting into a LoadPictureResult. The source first goes through text
 * function replacement. The replaced string is then resolved to an absolute path, checked for
 * existence, read through the file system and test-decoded as an image. Failure at any step yields
 * a not-loaded result; only after success is the size read from the replaced source string.
 */
using System.IO;
using Melrotra.Functions.Replacing;
using Melrotra.IO;
using Melrotra.IO.PathResolving.Resolving;
using File = Melrotra.IO.File;

namespace Melrotra.Documents.Pictures
{
    public class PictureLoader
    {
        private readonly ITextFunctionReplacer textFunctionReplacer;
        private readonly PictureSizeReader pictureSizeReader;
        private readonly IPathResolver pathResolver;
        private readonly IFileSystem fileSystem;

        public PictureLoader(
            ITextFunctionReplacer textFunctionReplacer,
            PictureSizeReader pictureSizeReader,
            IPathResolver pathResolver,
            IFileSystem fileSystem)
        {
            this.textFunctionReplacer = textFunctionReplacer;
            this.pictureSizeReader = pictureSizeReader;
            this.pathResolver = pathResolver;
            this.fileSystem = fileSystem;
        }

        public virtual LoadPictureResult Load(string sourceFromPictureSettings)
        {
            var sourceAfterTextReplacements = textFunctionReplacer.ReplaceIn(sourceFromPictureSettings);

            var loadedPicture = LoadPicture(sourceAfterTextReplacements);
            if (loadedPicture == null)
            {
                return LoadPictureResult.CreateNotLoaded();
            }

            // The size comes from the file name, not the file contents, so the unresolved replaced
            // string is enough.
            var pictureSize = pictureSizeReader.GetSize(sourceAfterTextReplacements);

            return LoadPictureResult.CreateLoaded(loadedPicture, pictureSize);
        }

        private static bool IsValidPicture(File picture)
        {
            // Any exception while decoding, whatever its type, counts as not a valid picture; the
            // decoded image itself is discarded.
            try
            {
                using (var memoryStream = new MemoryStream(picture))
                {
                    System.Drawing.Image.FromStream(memoryStream);
                }
            }
            catch
            {
                return false;
            }

            return true;
        }

        private File LoadPicture(string pictureFilePath)
        {
            // An unresolvable path, a missing file or undecodable contents each return null, which
            // Load turns into a not-loaded result.
            var pathResolved = pathResolver.Resolve(pictureFilePath);
            if (!pathResolved.Resolved)
            {
                return null;
            }

            string absolutePath = pathResolved.ResolvedPath;
            if (!fileSystem.FileExists(absolutePath))
            {
                return null;
            }

            var picture = fileSystem.LoadFrom(absolutePath);
            if (!IsValidPicture(picture))
            {
                return null;
            }

            return picture;
        }
    }
}
