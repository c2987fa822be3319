/*
 * Reads a master template archive into a MasterTemplateContent through the zip extractor, with one
 * extractor call per part. ExtractTemplate reads only the version, config.xml and Props.xml.
 * ExtractFullTemplate also pulls Empty.doc, Templ.dot and the extra files matching
 * OtherFilesPattern. It also reads the wizard steps property from a document variable of Templ.dot
 * via the Aspose loader.
 */
namespace Melrotra.Documents.Templates
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using Appccelerate.IO;
    using Melrotra.Compression;
    using Melrotra.IO;
    using File = Melrotra.IO.File;

    public class MasterTemplateContentLoader : ITemplateContentLoader
    {
        private const string VersionFilePattern = "*.ver";

        private const string ConfigXmlFile = "config.xml";
        private const string EmptyDocFile = "Empty.doc";
        private const string PropsXmlFile = "Props.xml";
        private const string TemplDotFile = "Templ.dot";

        private const string TemplatePropertiesVariable = @"OawTemplateProperties";

        /// <summary>
        /// Patterns for extra entries copied into OtherFiles; the matches of each pattern are
        /// appended in pattern order.
        /// </summary>
        private static readonly string[] OtherFilesPattern = new string[] { "*.ini" };

        private readonly ZipFileExtractor zipFileExtractor;
        private readonly AsposeDocumentLoader asposeDocumentLoader;

        public MasterTemplateContentLoader(ZipFileExtractor zipFileExtractor, AsposeDocumentLoader asposeDocumentLoader)
        {
            this.zipFileExtractor = zipFileExtractor;
            this.asposeDocumentLoader = asposeDocumentLoader;
        }

        public ITemplateContent ExtractTemplate(AbsoluteFilePath templateLocation)
        {
            // The name keeps its extension, e.g. "C:\T\Letter.owt" gives "Letter.owt".
            string name = new FileInfo(templateLocation).Name;
            File versionFile = zipFileExtractor.ExtractFilesMatchingPattern(templateLocation, MasterTemplateContentLoader.VersionFilePattern).FirstOrDefault();
            // The first entry matching *.ver names the version, e.g. "3.2.ver" gives "3.2". With
            // no such entry the version is an empty string.
            string version = versionFile == null ? string.Empty : Path.GetFileNameWithoutExtension(versionFile.Name);

            var config = zipFileExtractor.ExtractFileAsXDocument(templateLocation, MasterTemplateContentLoader.ConfigXmlFile); 
            var props = zipFileExtractor.ExtractFileAsXDocument(templateLocation, MasterTemplateContentLoader.PropsXmlFile);

            return new MasterTemplateContent(name, templateLocation)
            {
                Version = version,
                Config = config,
                Props = props
            };
        }

        /// <summary>
        /// Uses the same name and version logic as ExtractTemplate, then reads the remaining parts.
        /// The extra files go into a new list, so OtherFiles is not null in this result even when
        /// no entry matches.
        /// </summary>
        public ITemplateContent ExtractFullTemplate(AbsoluteFilePath templateLocation)
        {
            string name = new FileInfo(templateLocation).Name;
            File versionFile = zipFileExtractor.ExtractFilesMatchingPattern(templateLocation, MasterTemplateContentLoader.VersionFilePattern).FirstOrDefault();
            string version = versionFile == null ? string.Empty : Path.GetFileNameWithoutExtension(versionFile.Name);

            var config = zipFileExtractor.ExtractFileAsXDocument(templateLocation, MasterTemplateContentLoader.ConfigXmlFile);
            var emptyDoc = zipFileExtractor.ExtractFile(templateLocation, MasterTemplateContentLoader.EmptyDocFile);
            var props = zipFileExtractor.ExtractFileAsXDocument(templateLocation, MasterTemplateContentLoader.PropsXmlFile);
            var templDot = zipFileExtractor.ExtractFile(templateLocation, MasterTemplateContentLoader.TemplDotFile);

            // Templ.dot is loaded as a document, and the WizardSteps property is looked up in the
            // text of its OawTemplateProperties variable.
            string wizardSteps = TemplateExtensionMethods.GetTemplateProperty(asposeDocumentLoader.LoadFrom(templDot).Variables[MasterTemplateContentLoader.TemplatePropertiesVariable], "WizardSteps");

            List<File> otherFiles = new List<File>();
            foreach (string pattern in MasterTemplateContentLoader.OtherFilesPattern)
            {
                List<File> subFiles = zipFileExtractor.ExtractFilesMatchingPattern(templateLocation, pattern).ToList();
                if (subFiles.Any())
                {
                    otherFiles.AddRange(subFiles);
                }
            }

            return new MasterTemplateContent(name, templateLocation)
            {
                Version = version,
                Config = config,
                EmptyDoc = emptyDoc,
                Props = props,
                TemplDot = templDot,
                DocumentWizardSteps = wizardSteps,
                OtherFiles = otherFiles
            };
        }
    }
}
