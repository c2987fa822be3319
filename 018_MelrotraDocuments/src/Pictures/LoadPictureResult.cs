/*
 * Carries the outcome of a picture load: either a file with its size, or a marker that loading
 * failed. Instances come only from the two factory methods, so the flag always matches whether a
 * file and size were given. Reading Picture or PictureSize on a failed result throws
 * InvalidOperationException, so callers check Loaded first.
 */
using System;
using Melrotra.IO;

namespace Melrotra.Documents.Pictures
{
    public class LoadPictureResult
    {
        public const string PictureStreamIsNotAccessibleWhenNotLoadedExceptionMessage =
            "Picture stream is not accessible when it could not be loaded";
        public const string PictureSizeIsNotAccessibleWhenNotLoadedExceptionMessage =
            "Picture size is not accessible when it could not be loaded";

        private readonly File picture;
        private readonly PictureSize pictureSize;

        private LoadPictureResult(File picture, PictureSize pictureSize, bool loaded)
        {
            this.picture = picture;
            this.pictureSize = pictureSize;
            this.Loaded = loaded;
        }

        /// <summary>
        /// Throws rather than handing out the null that CreateNotLoaded stores.
        /// </summary>
        public virtual File Picture => Loaded
            ? picture
            : throw new InvalidOperationException(PictureStreamIsNotAccessibleWhenNotLoadedExceptionMessage);

        public virtual PictureSize PictureSize => Loaded
            ? pictureSize
            : throw new InvalidOperationException(
                PictureSizeIsNotAccessibleWhenNotLoadedExceptionMessage);

        public virtual bool Loaded { get; private set; }

        public static LoadPictureResult CreateLoaded(File picture, PictureSize pictureSize)
        {
            return new LoadPictureResult(picture, pictureSize, true);
        }

        public static LoadPictureResult CreateNotLoaded()
        {
            return new LoadPictureResult(null, null, false);
        }
    }
}
