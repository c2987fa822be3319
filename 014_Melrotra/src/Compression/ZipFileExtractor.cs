/*
 * Reads ZIP archives in memory with Ionic.Zip and returns entry contents as bytes, a stream, an
 * XDocument or named File objects, or writes every entry to a folder through the injected
 * IFileSystem. Archives arrive as a File or are loaded from a path with fileSystem.LoadFrom. Each
 * public method reads the archive afresh, so calls share no archive state. The single-entry
 * methods return null when no entry matches.
 */
using Appccelerate.IO;
using Ionic.Zip;
using Melrotra.IO;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using File = Melrotra.IO.File;

namespace Melrotra.Compression
{
    public class ZipFileExtractor
    {
        private readonly IFileSystem fileSystem;
        /// <summary>
        /// Checked against the ISO-8859-1 decoding of an entry name; if any of these occurs,
        /// ExtractFilesMatchingPattern uses that decoding as the name.
        /// </summary>
        private static readonly string[] SpecialCharacters = new string[] { "ä", "ö", "ü", "Ä", "Ö", "Ü", "ß" };

        public ZipFileExtractor(IFileSystem fileSystem)
        {
            this.fileSystem = fileSystem;
        }

        /// <summary>
        /// Saves file entries with fileSystem.SaveTo and creates a folder for each directory entry
        /// not yet present. Each entry's path is checked before anything is written for it. An
        /// entry resolving outside the folder therefore throws IOException, and entries handled
        /// before it stay saved.
        /// </summary>
        public virtual void ExtractAllToDirectory(File zippedFile, AbsoluteFolderPath destinationDirectory)
        {
            using (var zipFile = ZipFile.Read(new MemoryStream(zippedFile)))
            {
                foreach (var entry in zipFile)
                {
                    using (var fileContentStream = new MemoryStream())
                    {
                        entry.Extract(fileContentStream);

                        var path = Path.Combine((string)destinationDirectory, entry.FileName);
                        EnsureInsideDirectory((string)destinationDirectory, path, entry.FileName);
                        if (!entry.IsDirectory)
                        {
                            fileSystem.SaveTo(path, fileContentStream.ToArray());
                        }
                        else if (!fileSystem.DirectoryExists(path))
                        {
                            fileSystem.CreateDirectory(path);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Throws IOException unless path, made absolute, lies within destinationDirectory; case is
        /// ignored. Both sides get a trailing separator so that a sibling folder sharing the prefix
        /// fails. With C:\out, a/b.txt gives C:\out\a\b.txt\ and passes. ../x.txt gives C:\x.txt\
        /// and throws. C:\outside\x gives C:\outside\x\, which does not start with C:\out\.
        /// </summary>
        private static void EnsureInsideDirectory(string destinationDirectory, string path, string entryName)
        {
            var separator = Path.DirectorySeparatorChar.ToString();
            var fullDestination = Path.GetFullPath(destinationDirectory);
            if (!fullDestination.EndsWith(separator, StringComparison.Ordinal))
            {
                fullDestination += separator;
            }

            var fullPath = Path.GetFullPath(path);
            if (!fullPath.EndsWith(separator, StringComparison.Ordinal))
            {
                fullPath += separator;
            }

            if (!fullPath.StartsWith(fullDestination, StringComparison.OrdinalIgnoreCase))
            {
                throw new IOException($"Zip entry '{entryName}' would be extracted outside of the destination directory.");
            }
        }

        public virtual File ExtractFile(AbsoluteFilePath compressedFilePath, string relativePathInCompressedFile)
        {
            using (var fileContentStream = (MemoryStream)ExtractFileAsStream(compressedFilePath, relativePathInCompressedFile))
            {
                return fileContentStream?.ToArray();
            }
        }

        /// <summary>
        /// Loads the archive from disk and takes the entry that SelectEntries matches for the path.
        /// SingleOrDefault throws InvalidOperationException if more than one entry matches. The
        /// content is copied into a new MemoryStream that outlives the archive, and the caller owns
        /// it.
        /// </summary>
        public virtual Stream ExtractFileAsStream(AbsoluteFilePath compressedFilePath, string relativePathInCompressedFile)
        {
            using (var zipFile = ZipFile.Read(new MemoryStream(fileSystem.LoadFrom(compressedFilePath))))
            {
                var entry = zipFile.SelectEntries(relativePathInCompressedFile).SingleOrDefault();
                if (entry == null)
                {
                    return null;
                }

                var fileContentStream = new MemoryStream();
                entry.Extract(fileContentStream);
                // Extract leaves the position at the end, so rewinding lets a reader start at the
                // first byte.
                fileContentStream.Seek(0, SeekOrigin.Begin);

                return fileContentStream;
            }
        }

        public virtual XDocument ExtractFileAsXDocument(AbsoluteFilePath compressedFilePath, string relativePathInCompressedFile)
        {
            var fileContent = ExtractFile(compressedFilePath, relativePathInCompressedFile);
            if (fileContent == null)
            {
                return null;
            }

            using (var fileContentStream = new MemoryStream(fileContent))
            {
                return XDocument.Load(fileContentStream);
            }
        }

        /// <summary>
        /// Opens the archive twice: once with default name decoding and once forcing ISO-8859-1.
        /// Entries whose default-decoded name satisfies IsLike with searchPattern are extracted
        /// into a File named after the entry. When the ISO-8859-1 name contains one of
        /// SpecialCharacters, that name is used instead. An empty list comes back when nothing
        /// matches.
        /// </summary>
        public virtual IEnumerable<File> ExtractFilesMatchingPattern(AbsoluteFilePath compressedFilePath, string searchPattern)
        {
            var content = fileSystem.LoadFrom(compressedFilePath);
            var extractedFiles = new List<File>();
            using (var zipFile = ZipFile.Read(new MemoryStream(content)))
            {
                var firstEntriesOfZipFile = zipFile.Entries.ToList();

                var rawReadOptions = new ReadOptions
                {
                    Encoding = Encoding.GetEncoding("iso-8859-1")
                };
                // The pairing by index below assumes both reads list the same entries in the same
                // order.
                var secondEntriesOfZipFile = ZipFile.Read(new MemoryStream(content), rawReadOptions).Entries.ToList();

                for (var i = 0; i < firstEntriesOfZipFile.Count; i++)
                {
                    if (firstEntriesOfZipFile[i].FileName.IsLike(searchPattern))
                    {
                        using (var fileContentStream = new MemoryStream())
                        {
                            firstEntriesOfZipFile[i].Extract(fileContentStream);

                            var fileName = secondEntriesOfZipFile[i].FileName;
                            foreach (var specialChar in SpecialCharacters)
                            {
                                if (fileName.Contains(specialChar))
                                {
                                    firstEntriesOfZipFile[i].FileName = fileName;
                                    break;
                                }
                            }

                            var file = new File(fileContentStream.ToArray())
                            {
                                Name = firstEntriesOfZipFile[i].FileName
                            };

                            extractedFiles.Add(file);
                        }
                    }
                }
            }

            return extractedFiles;
        }
    }
}
