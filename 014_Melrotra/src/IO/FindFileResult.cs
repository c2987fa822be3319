using System;
using Appccelerate.IO;

namespace Melrotra.IO
{
    /// <summary>
    /// The outcome of a search for a file; the path may be read only when it was found.
    /// </summary>
    public class FindFileResult
    {
        private readonly AbsoluteFilePath absoluteFilePath;

        private FindFileResult(bool found, AbsoluteFilePath absoluteFilePath)
        {
            Found = found;
            this.absoluteFilePath = absoluteFilePath;
        }

        public virtual bool Found { get; private set; }

        public virtual AbsoluteFilePath AbsoluteFilePath
        {
            get
            {
                if (!Found)
                {
                    throw new InvalidOperationException("Cannot access `AbsoluteFilePath` when the file was not found");
                }

                return absoluteFilePath;
            }
        }

        public static FindFileResult CreateFound(AbsoluteFilePath absoluteFilePath) => new FindFileResult(true, absoluteFilePath);

        public static FindFileResult CreateNotFound() => new FindFileResult(false, null);
    }
}
