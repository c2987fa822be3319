/*
 * Reads a template's display name from its properties and, when the name holds encoded markup,
 * runs it through the document function consumer. The file extension picks the reader. A .owt file
 * is loaded as a master template and read from /TemplProps. A .ows file is loaded as a smart
 * template and read from the Language entry that matches the language code. Each call builds a
 * fresh template loader into a field that the two private readers use, so they depend on
 * GetTemplateDisplayName having set it first.
 */
using System;
using System.Linq;
using System.Web;
using System.Xml.Linq;
using Melrotra.Documents;
using Melrotra.Documents.DocumentFunctions;
using Melrotra.Documents.Templates;
using Melrotra.Documents.Templates.Loading;
using Melrotra.IO.PathResolving;
using Melrotra.IO.PathResolving.Resolving;
using Melrotra.Languages;

namespace Melrotra.Dcml.Templates
{
    public class TemplateReader : ITemplateReader
    {
        private const string MasterTemplatePropertiesTemplPropsPath = "/TemplProps";
        private const string LanguageElementName = "Language";
        private const string DisplayNameAttribute = "DisplayName";
        private const string LanguageIdAttribute = "LangID";
        private const string MasterTemplateExtension = ".owt";
        private const string SmartTemplateExtension = ".ows";
        private readonly IEnvironmentFolder environmentFolder;
        private readonly IPathResolverFactory pathResolverFactory;
        private readonly ITemplateLoaderFactory templateLoaderFactory;
        private readonly ILanguageContext languageContext;
        private readonly DocumentFunctionConsumer documentFunctionConsumer;
        private ITemplateLoader templateLoader;

        public TemplateReader(IEnvironmentFolder environmentFolder, IPathResolverFactory pathResolverFactory, ITemplateLoaderFactory templateLoaderFactory, ILanguageContext languageContext, DocumentFunctionConsumer documentFunctionConsumer)
        {
            this.environmentFolder = environmentFolder;
            this.pathResolverFactory = pathResolverFactory;
            this.templateLoaderFactory = templateLoaderFactory;
            this.languageContext = languageContext;
            this.documentFunctionConsumer = documentFunctionConsumer;
        }

        /// <summary>
        /// An empty or omitted languageCode falls back to the current language context. Extensions
        /// are compared case-sensitively, so "Report.OWT", or any other extension, returns an empty
        /// string without the file being loaded.
        /// </summary>
        public string GetTemplateDisplayName(string templatePath, string languageCode = "")
        {
            var extension = System.IO.Path.GetExtension(templatePath);
            var templateDisplayName = string.Empty;
            templateLoader = GetTemplateLoader();
            languageCode = !string.IsNullOrEmpty(languageCode) ? languageCode : languageContext.Language.ToString();
            
            if (extension == MasterTemplateExtension)
            {
                templateDisplayName = GetMasterTemplateDisplayName(templatePath);
            }
            else if (extension == SmartTemplateExtension)
            {
                templateDisplayName = GetSmartTemplateDisplayName(templatePath, languageCode);
            }
            // An empty display name skips the mapping, so an empty result from either reader is
            // returned directly.
            if (!string.IsNullOrEmpty(templateDisplayName))
            {
                return CheckAndExecuteMapping(templateDisplayName, languageCode);
            }

            return templateDisplayName;
        }

        /// <summary>
        /// The path resolver uses the environment folder and a new, empty set of custom shortcuts.
        /// The metadata holds a null value and an unset optional, since display names are read
        /// outside any statement.
        /// </summary>
        private ITemplateLoader GetTemplateLoader()
        {
            var pathResolver = pathResolverFactory.Create(environmentFolder, new CustomShortcuts());
            var dummyStatementMetaData = CreateEmptyStatementMetadata();
            return templateLoaderFactory.Create(pathResolver, dummyStatementMetaData);
        }

        private static StatementMetadata CreateEmptyStatementMetadata()
        {
            return new StatementMetadata(null, Optional<string>.CreateNotSet());
        }

        private string GetMasterTemplateDisplayName(string targetPath)
        {
            return (templateLoader.LoadTemplate(targetPath) as MasterTemplateContent).Props.ReadAttributeValueFromXml(MasterTemplatePropertiesTemplPropsPath, DisplayNameAttribute);
        }

        private string GetSmartTemplateDisplayName(string targetPath, string languageCode)
        {
            // Only the first Language descendant whose LangID exactly equals languageCode is used.
            // When none matches, the result is an empty string rather than another language's
            // name.
            var templatePropertiesLanguageElement = (templateLoader.LoadTemplate(targetPath) as SmartTemplateContent).Props.Descendants(LanguageElementName).FirstOrDefault(x => x.Attribute(LanguageIdAttribute).Value == languageCode);
            if (templatePropertiesLanguageElement != null)
            {
                return templatePropertiesLanguageElement.GetAttributeValueAsString(DisplayNameAttribute);
            }
            return string.Empty;
        }

        /// <summary>
        /// Example: "&amp;lt;b&amp;gt;" decodes to "&lt;b&gt;", which differs from the input, so
        /// the decoded text is executed with the language code. Text that decoding leaves unchanged
        /// is executed only when IsValidXml accepts it; otherwise the original text is returned.
        /// </summary>
        private string CheckAndExecuteMapping(string text, string languageCode)
        {
            // WebUtility decodes as HttpUtility does on .NET Framework; under Mono HttpUtility hands the app's configuration to
            // System.Web's, which drops the app settings.
            var decodedText = System.Net.WebUtility.HtmlDecode(text);
            if (decodedText != text || decodedText.IsValidXml())
            {
                return documentFunctionConsumer.Execute(decodedText, languageCode);
            }
            return text;
        }

    }
}
