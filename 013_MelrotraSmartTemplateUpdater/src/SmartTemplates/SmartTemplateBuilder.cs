using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Xml.Serialization;
using Appccelerate.IO;
using Aspose.Words;
using Melrotra.Documents;
using Melrotra.Documents.DocumentStorage;
using Melrotra.Documents.SmartContents.Inserting;
using Melrotra.Documents.Templates;
using Melrotra.Documents.Templates.Loading;
using Melrotra.IO;
using Melrotra.Logging;
using File = Melrotra.IO.File;
using Language = Melrotra.Documents.Templates.Properties.Language;

namespace Melrotra.SmartTemplateUpdater.SmartTemplates
{
    /// <summary>
    /// Builds the language templates of a smart template anew from its master template and saves
    /// the smart template file. Each Content/{LCID} document is inserted at the content bookmark
    /// of the master's Templ.dot, so Templates/{LCID}.dot gets the master's styles and page
    /// layout, and then the file properties of the smart template's Language element.
    /// </summary>
    public class SmartTemplateBuilder
    {
        private const string ContentBookmark = "zOawContent";
        private const string LanguageTemplatePattern = "Templates/{0}.dot";
        private const string LanguageElement = "Language";
        private const string LanguageIdAttribute = "LangID";

        private static readonly XmlSerializer LanguageSerializer = new XmlSerializer(typeof(Language));

        private readonly AsposeDocumentLoader asposeDocumentLoader;
        private readonly ISmartContentInserterFactory smartContentInserterFactory;
        private readonly IAsposeDocumentStorageProvider documentStorageProvider;
        private readonly IFileSystem fileSystem;
        private readonly ILogger logger;

        public SmartTemplateBuilder(AsposeDocumentLoader asposeDocumentLoader, ISmartContentInserterFactory smartContentInserterFactory, IAsposeDocumentStorageProvider documentStorageProvider, IFileSystem fileSystem, ILogger logger)
        {
            this.asposeDocumentLoader = asposeDocumentLoader;
            this.smartContentInserterFactory = smartContentInserterFactory;
            this.documentStorageProvider = documentStorageProvider;
            this.fileSystem = fileSystem;
            this.logger = logger;
        }

        /// <summary>
        /// Returns false when saving failed; SaveToZipFile has then logged it and put the old file back.
        /// </summary>
        public virtual bool Build(ITemplateLoader templateLoader, MasterTemplateContent masterTemplate, string smartTemplateFilePath)
        {
            var smartTemplate = (SmartTemplateContent)templateLoader.LoadTemplate(smartTemplateFilePath);
            smartTemplate.TemplatesFolder = smartTemplate.ContentFolder.Select(content => BuildLanguageTemplate(masterTemplate.TemplDot, content, smartTemplate.Props)).ToList();

            return smartTemplate.SaveToZipFile(fileSystem, (AbsoluteFilePath)smartTemplateFilePath, logger);
        }

        private File BuildLanguageTemplate(File masterTemplate, File content, XDocument properties)
        {
            // Content/1031.doc gives the template Templates/1031.dot and the Language element with LangID 1031.
            var languageId = Path.GetFileNameWithoutExtension(content.Name);
            var templateDocument = asposeDocumentLoader.LoadFrom(masterTemplate);
            var contentDocument = asposeDocumentLoader.LoadFrom(content);

            templateDocument.InsertContent(contentDocument, ContentBookmark, templateDocument.GetSectionBreaks(), smartContentInserterFactory, documentStorageProvider);

            var language = properties?.Descendants(LanguageElement).FirstOrDefault(x => (string)x.Attribute(LanguageIdAttribute) == languageId);
            if (language != null)
            {
                templateDocument.SetDocumentPropertiesOfLanguageTemplate((Language)LanguageSerializer.Deserialize(language.CreateReader()));
            }

            return templateDocument.SaveDocumentToFile(string.Format(LanguageTemplatePattern, languageId), SaveFormat.Dotx);
        }
    }
}
