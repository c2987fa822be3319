/*
 * Reads a smart template archive into a SmartTemplateContent, with one extractor call per part.
 * ExtractTemplate takes only the version, Props.xml, Props_3.xml and Scriptor.xml.
 * ExtractFullTemplate adds Empty.doc, Bm.xml, Templ.dot, the Content and Templates folder entries
 * and root-level extra files, which are the parts BuildSmartTemplate writes back. The wizard steps
 * come from a document variable inside Templ.dot, read through the Aspose loader.
 */
namespace Melrotra.Documents.Templates
{
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using Appccelerate.IO;
    using Melrotra.Compression;
    using Melrotra.IO;
    using File = Melrotra.IO.File;

    public class SmartTemplateContentLoader : ITemplateContentLoader
    {
        private const string VersionFilePattern = "*.ver";

        private const string EmptyDocFile = "Empty.doc";
        private const string PropsXmlFile = "Props.xml";
        private const string BmXmlFile = "Bm.xml";
        private const string Props3XmlFile = "Props_3.xml";
        private const string ScriptorXmlFile = "Scriptor.xml";
        private const string TemplDotFile = "Templ.dot";

        /// <summary>
        /// Patterns for entries under the archive's Content and Templates folders, written with
        /// forward slashes.
        /// </summary>
        private const string ContentFolderPattern = "Content/*.*";
        private const string TemplatesFolderPattern = "Templates/*.*";
        /// <summary>
        /// Tells root entries from nested ones in the OtherFiles filter below.
        /// </summary>
        private const char SeparatorCharacter = '/';

        private const string TemplatePropertiesVariable = @"OawTemplateProperties";

        private static readonly string[] OtherFilesPattern = new string[] { "*.ini" };

        private readonly ZipFileExtractor zipFileExtractor;
        private readonly AsposeDocumentLoader asposeDocumentLoader;

        public SmartTemplateContentLoader(ZipFileExtractor zipFileExtractor, AsposeDocumentLoader asposeDocumentLoader)
        {
            this.zipFileExtractor = zipFileExtractor;
            this.asposeDocumentLoader = asposeDocumentLoader;
        }

        public ITemplateContent ExtractTemplate(AbsoluteFilePath templateLocation)
        {
            string name = new FileInfo(templateLocation).Name;
            File versionFile = zipFileExtractor.ExtractFilesMatchingPattern(templateLocation, SmartTemplateContentLoader.VersionFilePattern).FirstOrDefault();
            // The version comes from the first *.ver entry's name without extension, e.g.
            // "3.2.ver" gives "3.2", or an empty string if there is none.
            string version = versionFile == null ? string.Empty : Path.GetFileNameWithoutExtension(versionFile.Name);

            var props = zipFileExtractor.ExtractFileAsXDocument(templateLocation, SmartTemplateContentLoader.PropsXmlFile);
            var props3 = zipFileExtractor.ExtractFileAsXDocument(templateLocation, SmartTemplateContentLoader.Props3XmlFile);
            var scriptor = zipFileExtractor.ExtractFileAsXDocument(templateLocation, SmartTemplateContentLoader.ScriptorXmlFile);

            return new SmartTemplateContent(name, templateLocation)
            {
                Version = version,
                Props = props,
                Props_3 = props3,
                Scriptor = scriptor
            };
        }

        public ITemplateContent ExtractFullTemplate(AbsoluteFilePath templateLocation)
        {
            string name = new FileInfo(templateLocation).Name;
            File versionFile = zipFileExtractor.ExtractFilesMatchingPattern(templateLocation, SmartTemplateContentLoader.VersionFilePattern).FirstOrDefault();
            string version = versionFile == null ? string.Empty : Path.GetFileNameWithoutExtension(versionFile.Name);

            var emptyDoc = zipFileExtractor.ExtractFile(templateLocation, SmartTemplateContentLoader.EmptyDocFile);
            var props = zipFileExtractor.ExtractFileAsXDocument(templateLocation, SmartTemplateContentLoader.PropsXmlFile);
            var bookmark = zipFileExtractor.ExtractFileAsXDocument(templateLocation, SmartTemplateContentLoader.BmXmlFile);
            var props3 = zipFileExtractor.ExtractFileAsXDocument(templateLocation, SmartTemplateContentLoader.Props3XmlFile);
            var scriptor = zipFileExtractor.ExtractFileAsXDocument(templateLocation, SmartTemplateContentLoader.ScriptorXmlFile);
            var templDot = zipFileExtractor.ExtractFile(templateLocation, SmartTemplateContentLoader.TemplDotFile);

            string wizardSteps = string.Empty;
            // Without Templ.dot, the Aspose loader is not called and the wizard steps stay an
            // empty string rather than null.
            if (templDot != null)
            {
                // The WizardSteps property is looked up in the OawTemplateProperties variable of
                // the loaded document.
                wizardSteps = TemplateExtensionMethods.GetTemplateProperty(asposeDocumentLoader.LoadFrom(templDot).Variables[SmartTemplateContentLoader.TemplatePropertiesVariable], "WizardSteps");
            }

            // The folder entries are turned into lists, so the content holds fixed collections
            // that BuildSmartTemplate re-adds under each file's name.
            var contentFolder = zipFileExtractor.ExtractFilesMatchingPattern(templateLocation, SmartTemplateContentLoader.ContentFolderPattern).ToList();
            var templateFolder = zipFileExtractor.ExtractFilesMatchingPattern(templateLocation, SmartTemplateContentLoader.TemplatesFolderPattern).ToList();

            List<File> otherFiles = new List<File>();
            foreach (string pattern in SmartTemplateContentLoader.OtherFilesPattern)
            {
                List<File> subFiles = zipFileExtractor.ExtractFilesMatchingPattern(templateLocation, pattern).ToList();
                // Only names without '/' are kept, so "a.ini" stays and "Content/a.ini" is
                // dropped. A file already held in a folder list is thus not listed a second time.
                otherFiles.AddRange(subFiles.Where(x => !x.Name.Contains(SmartTemplateContentLoader.SeparatorCharacter)));
            }

            return new SmartTemplateContent(name, templateLocation)
            {
                Version = version,
                EmptyDoc = emptyDoc,
                Props = props,
                Bookmark = bookmark,
                Props_3 = props3,
                Scriptor = scriptor,
                TemplDot = templDot,
                DocumentWizardSteps = wizardSteps,
                ContentFolder = contentFolder,
                TemplatesFolder = templateFolder,
                OtherFiles = otherFiles
            };
        }
    }
}
