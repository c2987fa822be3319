using System;
using System.Collections.Generic;
using Appccelerate.IO;

namespace Melrotra.IO
{
    /// <summary>
    /// Maps the name of each file in a folder tree to its path; the first file of a name wins.
    /// </summary>
    public class FileIndexer
    {
        private readonly IFileSystem fileSystem;

        public FileIndexer(IFileSystem fileSystem)
        {
            this.fileSystem = fileSystem;
        }

        public virtual IDictionary<string, AbsoluteFilePath> Index(AbsoluteFolderPath folderPath)
        {
            var index = new Dictionary<string, AbsoluteFilePath>(StringComparer.OrdinalIgnoreCase);
            if (!fileSystem.DirectoryExists(folderPath))
            {
                return index;
            }

            foreach (var filePath in fileSystem.GetFilesOfRecursive(folderPath, "*"))
            {
                var fileName = System.IO.Path.GetFileName(filePath);
                if (!index.ContainsKey(fileName))
                {
                    index.Add(fileName, filePath);
                }
            }

            return index;
        }
    }
}
