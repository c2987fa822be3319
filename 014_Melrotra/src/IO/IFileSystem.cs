/*
 * Declares file and folder operations on Appccelerate absolute paths. FileSystem implements them
 * on System.IO, and FileIndexer and SmartTemplateBuilder take the interface as a dependency.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using Appccelerate.IO;

namespace Melrotra.IO
{
    /// <summary>
    /// Reads and writes files and folders.
    /// </summary>
    public interface IFileSystem
    {
        bool FileExists(AbsoluteFilePath filePath);

        bool DirectoryExists(AbsoluteFolderPath folderPath);

        /// <summary>
        /// FileSystem returns the bytes with Name set to the bare file name.
        /// </summary>
        File LoadFrom(AbsoluteFilePath filePath);

        XDocument LoadAsXDocumentFrom(AbsoluteFilePath filePath);

        IEnumerable<AbsoluteFilePath> GetFilesOf(AbsoluteFolderPath folderPath);

        IEnumerable<AbsoluteFilePath> GetFilesOf(AbsoluteFolderPath folderPath, string searchPattern);

        /// <summary>
        /// Unlike the two GetFilesOf overloads, FileSystem's version also searches every subfolder.
        /// </summary>
        IEnumerable<AbsoluteFilePath> GetFilesOfRecursive(AbsoluteFolderPath folderPath, string searchPattern);

        IEnumerable<AbsoluteFolderPath> GetSubdirectoriesOf(AbsoluteFolderPath folderPath);

        void SaveTo(AbsoluteFilePath filePath, File file);

        void SaveTo(AbsoluteFilePath filePath, XElement element);

        void CreateDirectory(AbsoluteFolderPath folderPath);

        void DeleteFile(AbsoluteFilePath filePath);

        void DeleteDirectoryRecursive(AbsoluteFolderPath folderPath);
    }
}
