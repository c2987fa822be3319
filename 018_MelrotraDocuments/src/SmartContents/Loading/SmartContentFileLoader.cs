/*
 * Reads SmartContent .owc packages through ZipFileExtractor into SmartContentFileData.
 * LoadContents scans folders recursively and uses the light ExtractContent, which reads only the
 * version and both property XML files; files that fail are skipped without notice. LoadContent
 * uses ExtractFullContent, which also extracts the empty document, the template, the Content
 * folder entries and root-level .ini files. Any failure there is wrapped in ContentLoadException
 * together with the path.
 */
namespace Melrotra.Documents.SmartContents.Loading
{
    using Aspose.Words;
    using Melrotra.Compression;
    using Melrotra.Documents.Templates;
    using Melrotra.IO;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Defines a class for loading SmartContent files.
    /// </summary>
    public class SmartContentFileLoader : ISmartContentFileLoader
    {
        /// <summary>
        /// Patterns for extra files. Only matches with no '/' in their name are kept, i.e. entries
        /// at the archive root.
        /// </summary>
        private static readonly string[] OtherFilesPattern = { "*.ini" };
        private const string SmartContentExtensionPattern = "*.owc";
        /// <summary>
        /// The version is the name, without extension, of the first matching entry, or an empty
        /// string when there is none.
        /// </summary>
        private const string VersionFilePattern = "*.ver";
        private const string EmptyDocFile = "Empty.doc";
        private const string PropsXmlFile = "Props.xml";
        private const string Props2XmlFile = "Props_2.xml";
        private const string TemplDotFile = "Templ.dot";
        /// <summary>
        /// Every entry under the Content folder is extracted and kept as a list.
        /// </summary>
        private const string ContentFolderPattern = "Content/*.*";
        private const char SeparatorCharacter = '/';

        private readonly ZipFileExtractor zipFileExtractor;
        private readonly FileSystem fileSystem;

        public SmartContentFileLoader(ZipFileExtractor zipFileExtractor, FileSystem fileSystem)
        {
            this.zipFileExtractor = zipFileExtractor;
            this.fileSystem = fileSystem;
        }

        /// <summary>
        /// Loads the smartcontent in the given content path.
        /// </summary>
        public ITemplateContent LoadContent(string contentPath)
        {
            try
            {
                // The string is turned into an AbsoluteFilePath by an explicit cast. A failure in
                // that conversion is wrapped as well.
                return this.ExtractFullContent((Appccelerate.IO.AbsoluteFilePath)contentPath);
            }
            catch (Exception e)
            {
                throw new ContentLoadException(contentPath, e);
            }
        }

        public IEnumerable<ITemplateContent> LoadContents(IReadOnlyList<Appccelerate.IO.AbsoluteFolderPath> templateFolders)
        {
            var templateContents = new List<ITemplateContent>();

            // Results follow folder order, then file enumeration order. A file that throws is left
            // out and the loop continues.
            foreach (var templateFolder in templateFolders)
            {
                foreach (var absoluteFilePath in this.fileSystem.GetFilesOfRecursive(templateFolder, SmartContentExtensionPattern))
                {
                    try
                    {
                        var templateContent = this.ExtractContent(absoluteFilePath);
                        templateContents.Add(templateContent);
                    }
                    catch (Exception)
                    {
                        // invalid file -> continue to next available file
                    }
                }
            }

            return templateContents;
        }

        /// <inheritdoc />
        public ITemplateContent ExtractContent(Appccelerate.IO.AbsoluteFilePath templateLocation)
        {
            // Only the name part of the path is kept. The data also receives the full location.
            var filename = new System.IO.FileInfo(templateLocation).Name;
            var versionFile = this.zipFileExtractor.ExtractFilesMatchingPattern(templateLocation, VersionFilePattern).FirstOrDefault();
            // Example: an entry named abc.ver gives the version abc.
            var version = versionFile == null ? string.Empty : System.IO.Path.GetFileNameWithoutExtension(versionFile.Name);
            var props = this.zipFileExtractor.ExtractFileAsXDocument(templateLocation, PropsXmlFile);
            var props_2 = this.zipFileExtractor.ExtractFileAsXDocument(templateLocation, Props2XmlFile);

            return new SmartContentFileData(filename, templateLocation)
            {
                Version = version,
                Props = props,
                Props_2 = props_2,
            };
        }

        /// <inheritdoc />
        public ITemplateContent ExtractFullContent(Appccelerate.IO.AbsoluteFilePath templateLocation)
        {
            var filename = new System.IO.FileInfo(templateLocation).Name;
            var versionFile = this.zipFileExtractor.ExtractFilesMatchingPattern(templateLocation, VersionFilePattern).FirstOrDefault();
            var version = versionFile == null ? string.Empty : System.IO.Path.GetFileNameWithoutExtension(versionFile.Name);
            // Reads the same entries as ExtractContent, plus the empty document, the template and
            // the folder and .ini entries.
            var emptyDoc = this.zipFileExtractor.ExtractFile(templateLocation, EmptyDocFile);
            var props = this.zipFileExtractor.ExtractFileAsXDocument(templateLocation, PropsXmlFile);
            var props_2 = this.zipFileExtractor.ExtractFileAsXDocument(templateLocation, Props2XmlFile);
            var templDot = this.zipFileExtractor.ExtractFile(templateLocation, TemplDotFile);
            var contentFolder = this.zipFileExtractor.ExtractFilesMatchingPattern(templateLocation, ContentFolderPattern).ToList();
            var otherFiles = new List<File>();
            foreach (var otherFilePattern in OtherFilesPattern)
            {
                var optionalOtherFile = this.zipFileExtractor.ExtractFilesMatchingPattern(templateLocation, otherFilePattern).ToList();

                if (optionalOtherFile.Any())
                {
                    // Contains with '/' filters out .ini entries inside subfolders.
                    otherFiles.AddRange(optionalOtherFile.Where(x => !x.Name.Contains(SeparatorCharacter)));
                }
            }

            return new SmartContentFileData(filename, templateLocation)
            {
                Version = version,
                EmptyDoc = emptyDoc,
                Props = props,
                Props_2 = props_2,
                TemplDot = templDot,
                ContentFolder = contentFolder,
                OtherFiles = otherFiles
            };
        }
    }
}
