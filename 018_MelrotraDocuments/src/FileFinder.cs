/*
 * Finds template files in an ordered list of folders, either by exact file name or by extension.
 * Locate indexes each folder once through the injected indexer and keeps that index in a cache for
 * later calls, so the first folder in list order that holds the name wins. FindByExtensions
 * searches the file system again on every call. It pairs each hit with a path that starts with the
 * searched folder's own name.
 */
namespace Melrotra.Documents
{
    using System.Collections.Generic;
    using System.Linq;
    using Appccelerate.IO;
    using Melrotra.IO;
    using Melrotra.Documents.Templates;

    public class FileFinder
    {
        private const string SearchPattern = "*{0}";

        private const char DotCharacter = '.';

        private readonly Melrotra.IO.FileIndexer fileIndexer;

        private readonly Melrotra.IO.IFileSystem fileSystem;

        /// <summary>
        /// Maps a folder path to that folder's index of file name to full path. Keys compare
        /// case-insensitively, so "C:\T" and "c:\t" share one entry. A folder is never indexed
        /// again by this instance, so Locate does not see files added after the first index.
        /// </summary>
        private readonly Dictionary<string, IDictionary<string, AbsoluteFilePath>> cachedFolders;

        public FileFinder(Melrotra.IO.FileIndexer fileIndexer, Melrotra.IO.IFileSystem fileSystem)
        {
            this.fileIndexer = fileIndexer;
            this.fileSystem = fileSystem;
            this.cachedFolders = new Dictionary<string, IDictionary<string, AbsoluteFilePath>>(System.StringComparer.OrdinalIgnoreCase);
        }

        public virtual FindFileResult Locate(string fileName, IReadOnlyList<AbsoluteFolderPath> folders)
        {
            foreach (var folder in folders)
            {
                if (!this.cachedFolders.ContainsKey(folder))
                {
                    var result = this.fileIndexer.Index(folder);
                    this.cachedFolders.Add(folder, result);
                }

                // Folders are tried in the given order and the method returns on the first hit.
                // After its first indexing, a folder that lacks the name costs only a dictionary
                // lookup.
                if (this.cachedFolders[folder].ContainsKey(fileName))
                {
                    return FindFileResult.CreateFound(this.cachedFolders[folder][fileName]);
                }
            }

            return FindFileResult.CreateNotFound();
        }

        public virtual IEnumerable<FindFileByExtensionResult> FindByExtensions(string[] fileExtensions, IReadOnlyList<AbsoluteFolderPath> folders)
        {
            var results = new List<FindFileByExtensionResult>();

            for (var extensionIdx = 0; extensionIdx < fileExtensions.Length; extensionIdx++)
            {
                // An entry with no dot anywhere gets one prefixed, e.g. "docx" becomes ".docx".
                // The caller's array is changed in place, so the caller sees the dotted forms
                // afterwards.
                if (!fileExtensions[extensionIdx].Contains(FileFinder.DotCharacter))
                    fileExtensions[extensionIdx] = "." + fileExtensions[extensionIdx];
            }

            foreach (var folder in folders)
            {
                // Folders that do not exist are skipped without error.
                if (fileSystem.DirectoryExists(folder))
                {
                    var folderPath = folder.ToString();
                    var paths = folderPath.Split(System.IO.Path.DirectorySeparatorChar);
                    var pathCount = paths.Count();
                    string parentDir;
                    // The last path segment is the folder's own name. With a trailing separator,
                    // e.g. "C:\T\Forms\", Split yields a final empty segment, so the one before
                    // it, "Forms", is used.
                    if (!string.IsNullOrWhiteSpace(paths.Last()))
                    {
                        parentDir = paths.Last();
                    }
                    else
                    {
                        parentDir = paths[pathCount - 2];
                    }

                    foreach (var fileExtension in fileExtensions)
                    {
                        var searchPattern = string.Format(FileFinder.SearchPattern, fileExtension);
                        // The EndsWith check keeps only paths that end exactly in the extension,
                        // compared case-sensitively.
                        var files = this.fileSystem.GetFilesOfRecursive(folder, searchPattern)
                            .Where(file => file.ToString().EndsWith(fileExtension)).ToList();

                        foreach (var file in files)
                        {
                            // The folder prefix is cut off and the leading separator trimmed. For
                            // example, folder "C:\T\Forms" and file "C:\T\Forms\Sub\a.docx" give
                            // "Forms\Sub\a.docx".
                            var relativeFilePath = parentDir + System.IO.Path.DirectorySeparatorChar + file.ToString().Substring(folderPath.Length).TrimStart(System.IO.Path.DirectorySeparatorChar);

                            // A file reached through several folders or extensions is kept once,
                            // with the relative path from its first hit. The check scans all
                            // results so far.
                            if(!results.Any(x => x.AbsoluteFilePath == file))
                            {
                                var result = new FindFileByExtensionResult(file, relativeFilePath);
                                results.Add(result);
                            }
                        }
                    }
                }
            }

            return results;
        }
    }
}
