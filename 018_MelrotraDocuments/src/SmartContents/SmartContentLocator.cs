/*
 * Finds a smart content file by appending each known extension to the id and searching the folders
 * through FileFinder, returning the first hit.
 */
using System.Collections.Generic;
using Appccelerate.IO;
using Melrotra.IO;

namespace Melrotra.Documents.SmartContents
{
    public class SmartContentLocator
    {
        private readonly FileFinder fileFinder;

        public SmartContentLocator(FileFinder fileFinder)
        {
            this.fileFinder = fileFinder;
        }

        public virtual FindFileResult Locate(string smartContentId, IReadOnlyList<AbsoluteFolderPath> smartContentFolders)
        {
            foreach (var extension in OrderedFileExtensions)
            {
                var smartContentFileName = smartContentId + extension;

                var result = this.fileFinder.Locate(smartContentFileName, smartContentFolders);

                if (result.Found)
                {
                    return result;
                }
            }

            return FindFileResult.CreateNotFound();
        }

        /// <summary>
        /// Order matters: .docx is searched for only after the .owc lookup over the folders has
        /// failed, so an .owc file is preferred.
        /// </summary>
        private static readonly IList<string> OrderedFileExtensions = new List<string> { ".owc", ".docx" };
    }
}
