/*
 * Reads and writes per-document settings stored as a custom XML part under a fixed namespace.
 * Loading asks the reader for that part. If the part is absent, the empty settings are returned.
 * Otherwise the solution id, language, view and page selection are each read from their own
 * element into an Optional that stays unset when the element is missing. Saving builds a Document
 * element with the four values as children and hands it to the writer under the same namespace.
 * Language alone has a fallback: an empty or non-positive stored value can be replaced by the
 * solution's default document language.
 */
namespace Melrotra.Documents.DocumentSettings.Accessing
{
    using System.Xml.Linq;
    using global::Melrotra.Documents.DocumentStorage;
    using global::Melrotra.Documents.Views;
    using global::Melrotra.Languages;
    using global::Melrotra.SolutionProperties;

    public class DocumentSettingsAccess : IDocumentSettingsLoader, IDocumentSettingsSaver
    {
        private readonly IDocumentCustomXmlPartReader documentCustomXmlPartReader;
        private readonly IDocumentCustomXmlPartWriter documentCustomXmlPartWriter;

        public DocumentSettingsAccess(IDocumentCustomXmlPartReader documentCustomXmlPartReader, IDocumentCustomXmlPartWriter documentCustomXmlPartWriter)
        {
            this.documentCustomXmlPartReader = documentCustomXmlPartReader;
            this.documentCustomXmlPartWriter = documentCustomXmlPartWriter;
        }

        /// <summary>
        /// solutionPropertiesLoader is optional. Without it, an empty or non-positive language
        /// value is kept as stored.
        /// </summary>
        public DocumentSettings LoadDocumentSettings(ISolutionPropertiesLoader solutionPropertiesLoader = null)
        {
            LoadCustomXmlPartResult loadCustomXmlPartResult = documentCustomXmlPartReader.Load(DocumentSettingsConstants.DocumentDataCustomXmlPartNamespace);
            // When Loaded is false, no element is inspected and DocumentSettings.Empty is
            // returned.
            if (loadCustomXmlPartResult.Loaded)
            {
                Optional<string> solutionIdSetting = ReadSolutionIdSetting(loadCustomXmlPartResult);
                Optional<Language> languageSetting = ReadLanguageSetting(loadCustomXmlPartResult, solutionPropertiesLoader);
                Optional<View> viewSetting = ReadViewSetting(loadCustomXmlPartResult);
                Optional<string> pageSelectSetting = ReadPageSelectSetting(loadCustomXmlPartResult);
                return new DocumentSettings(solutionIdSetting, languageSetting, viewSetting, pageSelectSetting);
            }
            return DocumentSettings.Empty;
        }

        public void SaveDocumentSettings(string solutionId, Language documentLanguage, View documentView, string pageSelect)
        {
            // XElement writes null content as an empty element. Language and View are written as
            // their string form.
            var solutionIdElement = new XElement("SolutionId", solutionId);
            var documentLanguageElement = new XElement("Language", documentLanguage);
            var documentViewElement = new XElement("View", documentView);
            var pageSelectElement = new XElement("PageSelect", pageSelect);
            var documentElement = new XElement(
                "Document",
                solutionIdElement,
                documentLanguageElement,
                documentViewElement,
                pageSelectElement);

            documentCustomXmlPartWriter.Store(documentElement, DocumentSettingsConstants.DocumentDataCustomXmlPartNamespace);
        }

        private static Optional<string> ReadSolutionIdSetting(LoadCustomXmlPartResult loadCustomXmlPartResult)
        {
            XElement solutionIdentificationElement = DocumentSettingsConstants.SolutionIdentificationElement(loadCustomXmlPartResult.Element);
            if (solutionIdentificationElement == null)
            {
                return Optional<string>.CreateNotSet();
            }

            // An element that is present but empty gives a set Optional holding "", which differs
            // from not set.
            return Optional<string>.CreateSet(solutionIdentificationElement.Value);
        }

        private static Optional<Language> ReadLanguageSetting(LoadCustomXmlPartResult loadCustomXmlPartResult,  ISolutionPropertiesLoader solutionPropertiesLoader)
        {
            XElement languageElement = DocumentSettingsConstants.LanguageElement(loadCustomXmlPartResult.Element);
            // lcid keeps the raw element text unless the fallback below replaces it.
            string lcid = string.Empty;
            if (languageElement != null)
            {
                lcid = languageElement.Value;
                // int.Parse throws on non-numeric text, so a malformed value fails the whole load.
                // For example, "0" or "-1" take the fallback, while "7" is kept.
                if (string.IsNullOrEmpty(languageElement.Value) || int.Parse(languageElement.Value) <= 0)
                {
                    if (solutionPropertiesLoader != null)
                    {
                        // The solution properties are loaded only in this case, and their default
                        // document language replaces the stored text.
                        lcid = solutionPropertiesLoader.Load().Value.DefaultDocumentLanguage;
                    }
                }
            }

            // This check comes after the fallback, so a missing element yields not set whether or
            // not a loader was given.
            if (languageElement == null)
            {
                return Optional<Language>.CreateNotSet();
            }
            // The language text is passed as the set value, so whatever conversion to Language
            // applies happens here.
            return Optional<Language>.CreateSet(lcid);
        }

        private static Optional<View> ReadViewSetting(LoadCustomXmlPartResult loadCustomXmlPartResult)
        {
            XElement viewElement = DocumentSettingsConstants.ViewElement(loadCustomXmlPartResult.Element);
            if (viewElement == null)
            {
                return Optional<View>.CreateNotSet();
            }

            // The raw element text becomes the View value. An empty element still counts as set.
            return Optional<View>.CreateSet(viewElement.Value);
        }

        private static Optional<string> ReadPageSelectSetting(LoadCustomXmlPartResult loadCustomXmlPartResult)
        {
            XElement pageSelectElement = DocumentSettingsConstants.PageSelectElement(loadCustomXmlPartResult.Element);
            if (pageSelectElement == null)
            {
                return Optional<string>.CreateNotSet();
            }

            // The page selection is returned as raw text, with no parsing or fallback.
            return Optional<string>.CreateSet(pageSelectElement.Value);
        }
    }
}
