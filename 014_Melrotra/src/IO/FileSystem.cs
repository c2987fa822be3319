/*
 * Implements IFileSystem directly on System.IO with absolute paths. Listings are built into lists
 * at call time, and writes create any missing parent folders before saving.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Appccelerate.IO;

namespace Melrotra.IO
{
    public class FileSystem : IFileSystem
    {
        public bool FileExists(AbsoluteFilePath filePath) => System.IO.File.Exists(filePath);

        public bool DirectoryExists(AbsoluteFolderPath folderPath) => Directory.Exists(folderPath);

        /// <summary>
        /// Name gets only the file name, without its folder.
        /// </summary>
        public File LoadFrom(AbsoluteFilePath filePath) => new File(System.IO.File.ReadAllBytes(filePath)) { Name = Path.GetFileName(filePath) };

        public XDocument LoadAsXDocumentFrom(AbsoluteFilePath filePath) => XDocument.Load((string)filePath);

        public IEnumerable<AbsoluteFilePath> GetFilesOf(AbsoluteFolderPath folderPath) => GetFilesOf(folderPath, "*");

        /// <summary>
        /// Searches the top folder only; ToList reads the folder now, not on enumeration.
        /// </summary>
        public IEnumerable<AbsoluteFilePath> GetFilesOf(AbsoluteFolderPath folderPath, string searchPattern) =>
            Directory.GetFiles(folderPath, searchPattern).Select(x => (AbsoluteFilePath)x).ToList();

        /// <summary>
        /// AllDirectories adds the files of every subfolder to those of the folder itself.
        /// </summary>
        public virtual IEnumerable<AbsoluteFilePath> GetFilesOfRecursive(AbsoluteFolderPath folderPath, string searchPattern) =>
            Directory.GetFiles(folderPath, searchPattern, SearchOption.AllDirectories).Select(x => (AbsoluteFilePath)x).ToList();

        public IEnumerable<AbsoluteFolderPath> GetSubdirectoriesOf(AbsoluteFolderPath folderPath) =>
            Directory.GetDirectories(folderPath).Select(x => (AbsoluteFolderPath)x).ToList();

        public void SaveTo(AbsoluteFilePath filePath, File file)
        {
            // Overwrites an existing file and creates the folders it needs.
            CreateParentDirectory(filePath);
            // The File argument converts to its Content bytes through File's implicit operator.
            System.IO.File.WriteAllBytes(filePath, file);
        }

        public void SaveTo(AbsoluteFilePath filePath, XElement element)
        {
            CreateParentDirectory(filePath);
            element.Save((string)filePath);
        }

        public void CreateDirectory(AbsoluteFolderPath folderPath) => Directory.CreateDirectory(folderPath);

        public void DeleteFile(AbsoluteFilePath filePath) => System.IO.File.Delete(filePath);

        /// <summary>
        /// Passing true deletes the folder along with all files and subfolders in it.
        /// </summary>
        public void DeleteDirectoryRecursive(AbsoluteFolderPath folderPath) => Directory.Delete(folderPath, true);

        private static void CreateParentDirectory(string filePath)
        {
            var directory = Path.GetDirectoryName(filePath);
            // A bare file name such as a.txt gives an empty directory name, and then no folder is
            // created.
            if (!string.IsNullOrEmpty(directory))
            {
                Directory.CreateDirectory(directory);
            }
        }
    }
}
