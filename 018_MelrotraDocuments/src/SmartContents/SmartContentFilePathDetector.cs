/*
 * Finds the file of a smart content by id. Detect first searches the given folders through
 * SmartContentLocator. Only if that finds nothing is the id itself handed to IPathResolver as a
 * path, and the resolved path counts only when a file exists there.
 */
using System.Collections.Generic;
using Appccelerate.IO;
using Melrotra.IO;
using Melrotra.IO.PathResolving.Resolving;

namespace Melrotra.Documents.SmartContents
{
    public class SmartContentFilePathDetector
    {
        private readonly SmartContentLocator smartContentLocator;
        private readonly IFileSystem fileSystem;
        private readonly IPathResolver pathResolver;

        public SmartContentFilePathDetector(
            SmartContentLocator smartContentLocator,
            IFileSystem fileSystem,
            IPathResolver pathResolver)
        {
            this.smartContentLocator = smartContentLocator;
            this.fileSystem = fileSystem;
            this.pathResolver = pathResolver;
        }

        /// <summary>
        /// Example: if the id Letter is not found as Letter.owc or Letter.docx in the folders, it
        /// is then resolved as the path Letter, and the folders play no part in that second step.
        /// </summary>
        public virtual FindFileResult Detect(string smartContentId, IReadOnlyList<AbsoluteFolderPath> smartContentFolders)
        {
            var result = this.smartContentLocator.Locate(smartContentId, smartContentFolders);

            if (result.Found)
            {
                return result;
            }

            return this.ResolveFilePathFromSmartContentId(smartContentId);
        }

        private FindFileResult ResolveFilePathFromSmartContentId(string smartContentId)
        {
            var resolvePathResult = this.pathResolver.Resolve(smartContentId);

            if (!resolvePathResult.Resolved)
            {
                return FindFileResult.CreateNotFound();
            }

            var absoluteFilePath = resolvePathResult.ResolvedPath.AsAbsoluteFilePath;

            // A path that resolves but points to no existing file is reported as not found, the
            // same as an unresolved id.
            if (!this.fileSystem.FileExists(absoluteFilePath))
            {
                return FindFileResult.CreateNotFound();
            }

            return FindFileResult.CreateFound(absoluteFilePath);
        }
    }
}
