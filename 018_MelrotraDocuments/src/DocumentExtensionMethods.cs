using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using System.Xml.XPath;

using Aspose.Words;
using Aspose.Words.Drawing;
using Aspose.Words.Fields;
using Aspose.Words.Properties;
using Aspose.Words.Reporting;
using Aspose.Words.Tables;
using Appccelerate.EventBroker;

using Ionic.Zip;
using Irony.Parsing;

using Melrotra.Documents.DocumentDefinition;
using Melrotra.Documents.DocumentStorage;
using Melrotra.Documents.SmartContents;
using Melrotra.Documents.SmartContents.Inserting;
using Melrotra.Documents.Templates;
using Melrotra.Documents.Templates.Properties;
using Melrotra.IO;
using File = Melrotra.IO.File;


namespace Melrotra.Documents
{
    /// <summary>
    /// Contains extension methods that can be called on a Aspose.Document.
    /// </summary>
    public static class DocumentExtensionMethods
    {
        #region Constants

        private const string ColonEqual = ":=";

        private const string PropertySeparator = ";";

        private const string FileSizeByGB = "{0}GB";

        private const string FileSizeByMB = "{0}MB";

        private const string FileSizeByKB = "{0}KB";

        private const string TitleProperty = "Title";

        private const string SubjectProperty = "Subject";

        private const string AuthorProperty = "Author";

        private const string ManagerProperty = "Manager";

        private const string CompanyProperty = "Company";

        private const string CategoryProperty = "Category";

        private const string KeywordsProperty = "Keywords";

        private const string CommentsProperty = "Comments";

        private const string ContentTypeProperty = "ContentType";

        private const string ContentStatusProperty = "ContentStatus";

        private const string LanguageProperty = "Language";

        private const string DocumentVersionProperty = "DocumentVersion";

        private const string UIDAttribute = "UID";

        private const string NameAttribute = "name";

        private const string ValueAttribute = "Value";

        private const string TypeAttribute = "type";

        private const string FieldAttribute = "field";

        private const string SameAsDefaultAttribute = "sameAsDefault";

        private const string TypeAttributeDefaultValue = "default";

        private const string InfoCustomProperty = "oawInfo";

        private const string DisplayNameCustomProperty = "oawDisplayName";

        private const string IdCustomProperty = "oawID";

        private const string TemplatePropertiesVariable = "OawTemplateProperties";

        private const string TemplatePropertiesDefinitionTemplateVariable = "oawDefinitionTmpl";

        private const string TemplatePropertiesUpdateDefinitionTemplateVariable = "OawUpdateDefinitionTmpl";

        private const string TemplatePropertiesInsertedObjectsVariable = "OawInsertedObjects";

        private const string TemplatePropertiesDocumentPropertySourceVariable = "OawDocPropSource";

        private const string ObjectTypeOawDatabase = "OawDatabase";

        private const string ObjectTypeOawPicture = "OawPicture";

        private const string ObjectTypeOawOutlook = "OawOutlook";

        private const string ObjectTypeOawRecipient = "OawRecipient";

        private const string ObjectTypeOawNote = "OawNote";

        private const string ObjectTypeOawCustomFields = "OawCustomFields";

        private const string ObjectTypeOawInterfaceDescription = "OawInterfaceDescription";

        private const string ObjectTypeOawLanguage = "OawLanguage";

        private const string TemporaryPasswordProperty = "OawT.2007111910554151094722";

        private const string PasswordProperty = "password";

        private const string ProtectionTypeProperty = "protectionType";

        private const string ReadFromPropertyValue = "<ReadFromProperty/>";

        private const string NoPasswordValue = "<NoPassword/>";

        private const string DoNothingValue = "<DoNothing/>";

        private const string OawDocumentPropertiesPrefix = "OawDocProp.";

        private const string OawDatePrefix = "OawDate.";

        private const string OawPrintPrefix = "OawPrint.";

        private const string OawSendPrefix = "OawSend.";

        private const string OawSavePrefix = "OawSave.";

        private const string OawPrintRestorePrefix = "OawPrintRestore.";

        private const string OawSendRestorePrefix = "OawSendRestore.";

        private const string OawSaveRestorePrefix = "OawSaveRestore.";

        private const string ContentBookmark = "zOawContent";

        private const string SectionBookmark = "zOawSection";
        
        private const string TextOfTrueValue = "-1";

        private const string TextOfFalseValue = "0";

        private const string BlankDocumentTemplate = "<document></document>";

        private const string DocumentProperty = "documentProperty";

        private const string TypeProperty = "type";

        private const string OawDocumentProperty = "OawDocProperty";

        private const string OawcWordBookmarkUID = "2003070216009988776655";

        private const string OawcLanguageUID = "2003060614150123456789";

        private const string Formulas1VariableName = "OawFormulasInDocument";

        private const string Formulas2VariableName = "OawFormulas2InDocument";

        private const string Formula1StartQualifier = "[[";

        private const string Formula2StartQualifier = "[%[";

        private const string ObjectTypeOawDatabasePath = "/type/OawDatabase";

        private const string ObjectTypeOawOutlookPath = "/type/OawOutlook";

        private const string ObjectTypeOawRecipientPath = "/type/OawRecipient";

        private const string ObjectTypeOawNotePath = "/type/OawNote";

        private const string ObjectTypeOawCustomFieldsPath = "/type/OawCustomFields";

        private const string ObjectTypeOawInterfaceDescriptionPath = "/type/OawInterfaceDescription";

        private const string ObjectTypeOawLanguagePath = "/type/OawLanguage";

        private const string AdditionalDocumentPropertyTag = "<SQL>SELECT Value, UID FROM Data WHERE LCID = '%WhereLCID%';</SQL>";      

        private const string DocumentWritingTextPattern = "<source>{0}{1}</source>";

        private const string DocumentFormulasPattern = "<Formulas>{0}</Formulas>";

        private const string FieldListTextPattern = "<Fields List=\"{0}\"/>";

        private const string MergedInsertedObjectsSearchPattern = "/document/OawDocProperty[@name='{0}']";

        private const string TemplateDocumentPropertySourceSearchPattern = "/DocProps/DocProp[@UID='{0}']/Field[@Name='{1}']";

        private const string AsposeDocumentPropertyRangeBookmarkTextSearchPattern = "\\sDOCPROPERTY\\s[\\s\\S]*?\\*CHARFORMAT\\s";

        private const string FieldListSeparatorCharacter = "|";

        private const string LineBreakCharacter = "\r";

        private const string LineFeedCharacter = "&#xA;";

        private const char DotCharacter = '.';

        private const char DoubleQuoteCharacter = '"';

        private const string SmartTemplateManagerAppShortcut = "Stm";

        private const string MasterPropertyStringAndStmAppShortcut = " docproperty \"Stm";

        

        private const string LanguageMasterPropertyFormulaPattern = "[[Translation('{0}')]]";

        private const string NormalMasterPropertyFormulaPattern = "[[MasterProperty('{0}', '{1}')]]";

        private const string CustomDocumentPropertyPattern = "<CustomDocumentProperty TargetName=\"{0}\"><Formula>{1}</Formula><Condition>[[Or(" + "OnOutput(),OnReceiveData())]]</Condition></CustomDocumentProperty>";

        #endregion

        private static readonly string[] ReplacedCharacterOfDocumentVariable = new[] { "_x000a_", "_x0009_" };

        private static readonly string[] ReplacedCharacterOfDocumentPropertyRangeBookmark = new[] { "\u0001", "\u0011", "\u0012", "\u0013", "\u0014", "\u0015", "\u0007", " FORMDROPDOWN ", " FORMDROPDOWN", " FORMTEXT ", " FORMTEXT" };

        private static readonly string[] IgnoredRangeBookmarks = new[] { "_GoBack" };

        /// <summary>
        /// Gets the size of an instance of the <see cref="FileInfo" /> class in a formatted string.
        /// </summary>
        /// <param name="file">The file.</param>
        /// <returns>The size of the <see cref="FileInfo" /> instance in a formatted string.</returns>
        public static string GetFileSize(this FileInfo file)
        {
            string fileSize = file.Length.ToString();

            if (file.Length >= 1073741824)
            {
                fileSize = String.Format(FileSizeByGB, (file.Length >> 30));
            }
            else if (file.Length >= 1048576)
            {
                fileSize = String.Format(FileSizeByMB, (file.Length >> 20));
            }
            else if (file.Length >= 1024)
            {
                fileSize = String.Format(FileSizeByKB, (file.Length >> 10));
            }

            return fileSize;
        }
        /// <summary>
        /// Gets the value of a document variable by using variable name. The value has some replaced characters, such as new lines.
        /// </summary>
        /// <param name="document">The document that contains the document variable.</param>
        /// <param name="variableName">The name of the document variable.</param>
        /// <returns>The value of the document variable. The value has some replaced characters, such as new lines.</returns>
        public static string GetDocumentVariableValue(this Document document, string variableName)
        {
            string documentValue = document.Variables.Contains(variableName) ? document.Variables[variableName] : String.Empty;

            return String.IsNullOrEmpty(documentValue) ? documentValue : ReplacedCharacterOfDocumentVariable.Aggregate(documentValue, (current, character) => current.Replace(character, String.Empty));
        }

        public static string GetPropertyFromDocumentVariable(this Document document, string variableName, string propertyName)
        {
            string documentValue = document.GetDocumentVariableValue(variableName);

            return String.IsNullOrWhiteSpace(documentValue) ? String.Empty : documentValue.GetTemplateProperty(propertyName);
        }

        public static void SetDocumentPropertiesOfLanguageTemplate(this Document document, Language language)
        {
            document.BuiltInDocumentProperties[TitleProperty].Value = language.Title ?? String.Empty;
            document.BuiltInDocumentProperties[SubjectProperty].Value = language.Subject ?? String.Empty;
            document.BuiltInDocumentProperties[AuthorProperty].Value = language.Author ?? String.Empty;
            document.BuiltInDocumentProperties[ManagerProperty].Value = language.Manager ?? String.Empty;
            document.BuiltInDocumentProperties[CompanyProperty].Value = language.Company ?? String.Empty;
            document.BuiltInDocumentProperties[CategoryProperty].Value = language.Category ?? String.Empty;
            document.BuiltInDocumentProperties[KeywordsProperty].Value = language.Keywords ?? String.Empty;
            document.BuiltInDocumentProperties[CommentsProperty].Value = language.Comments ?? String.Empty;

            if (!document.BuiltInDocumentProperties.Contains(ContentTypeProperty))
            {
                return;
            }

            document.BuiltInDocumentProperties[ContentTypeProperty].Value = language.ContentType ?? String.Empty;
            document.BuiltInDocumentProperties[ContentStatusProperty].Value = language.ContentStatus ?? String.Empty;
            document.BuiltInDocumentProperties[LanguageProperty].Value = language.LanguageProperty ?? String.Empty;
            document.BuiltInDocumentProperties[DocumentVersionProperty].Value = language.DocumentVersion ?? String.Empty;
            document.CustomDocumentProperties[InfoCustomProperty].Value = language.Info ?? String.Empty;
            document.CustomDocumentProperties[DisplayNameCustomProperty].Value = language.DisplayName ?? String.Empty;
            document.CustomDocumentProperties[IdCustomProperty].Value = language.ID ?? String.Empty;
        }

        /// <summary>
        /// Set style to object of a Aspose document ("Paragrapth" style for Aspose.Words.Paragraph, "Font" style for Aspose.Words.Run).
        /// </summary>
        /// <param name="document">The Aspose document.</param>
        /// <param name="styleName">The style name.</param>
        /// <param name="bookmarkName">The bookmark name.</param>
        public static void SetStyle(this Document document, string styleName, string bookmarkName = "")
        {
            var builder = new DocumentBuilder(document);
            Style style = document.Styles[styleName];
            if (style == null)
            {
                return;
            }
            if (!String.IsNullOrWhiteSpace(bookmarkName))
            {
                builder.MoveToBookmark(bookmarkName);
            }

            switch (style.Type)
            {
                case StyleType.Paragraph:
                    builder.ParagraphFormat.Style = style;
                    break;
                case StyleType.Character:
                    builder.Font.Style = style;

                    IEnumerable<Run> inlines;
                    IEnumerable<Field> fields;
                    if (!String.IsNullOrWhiteSpace(bookmarkName))
                    {
                        CompositeNode parentNode = document.Range.Bookmarks[bookmarkName].BookmarkStart.ParentNode;
                        inlines = parentNode.GetChildNodes(NodeType.Run, true).Cast<Run>();
                        fields = parentNode.Range.Fields;
                    }
                    else
                    {
                        inlines = document.GetChildNodes(NodeType.Run, true).Cast<Run>();
                        fields = document.Range.Fields;
                    }

                    foreach (Run run in inlines)
                    {
                        run.Font.Style = style;
                    }

                    foreach (Field field in fields)
                    {
                        Node currNode = field.Start;
                        while (currNode != null)
                        {
                            if (currNode is Inline && currNode is Run == false)
                            {
                                ((Inline)currNode).Font.Style = style;
                            }
                            if (currNode == field.End)
                            {
                                break;
                            }
                            currNode = currNode.NextSibling;
                        }
                    }
                    break;
            }
        }

        public static string GetFormulas(this Document document)
        {
            string formulas = string.Empty;

            if (document.Range.Fields.Count > 0)
            {
                foreach (Field field in document.Range.Fields)
                {
                    Node node = field.Start;
                    if (node is FieldStart && node != null)
                    {
                        string fieldContent = string.Empty;
                        while (node.NextSibling is Run || node.NextSibling is BookmarkStart)
                        {
                            node = node.NextSibling;
                            if (node is Run)
                            {
                                fieldContent += (node as Run).Text;
                            }                            
                        }

                        if (!string.IsNullOrEmpty(fieldContent) && fieldContent.ToLowerInvariant().StartsWith(MasterPropertyStringAndStmAppShortcut.ToLowerInvariant()))
                        {
                            string propertyGroupAndNameText = fieldContent.Substring(MasterPropertyStringAndStmAppShortcut.Length);

                            //Find the position of dot char(.), which splits the MasterProperty group and name.
                            int dotIndex = propertyGroupAndNameText.IndexOf(DotCharacter);
                            if (dotIndex >= 0)
                            {
                                string propertyGroup = propertyGroupAndNameText.Substring(0, dotIndex);
                                
                                //Find the position of double quote char("), which appends suffixly to the MasterProperty name.
                                int doubleQuoteIndex = propertyGroupAndNameText.IndexOf(DoubleQuoteCharacter);
                                if (doubleQuoteIndex >= 0)
                                {
                                    string propertyName = propertyGroupAndNameText.Substring(propertyGroup.Length + 1, doubleQuoteIndex - propertyGroup.Length - 1);
                                    string formulaTargetName = SmartTemplateManagerAppShortcut + propertyGroup + "." + propertyName;
                                    
                                    string propertyFormula = string.Empty;
                                    
                                    if (propertyGroup.ToLowerInvariant() == LanguageProperty.ToLowerInvariant()) //Language Group.
                                    {
                                        propertyFormula = string.Format(LanguageMasterPropertyFormulaPattern, propertyName);
                                    }
                                    else //Normal Group.
                                    {
                                        propertyFormula = string.Format(NormalMasterPropertyFormulaPattern, propertyGroup, propertyName);
                                    }

                                    formulas += string.Format(CustomDocumentPropertyPattern, formulaTargetName, propertyFormula);                                    
                                }
                            }
                        }
                    }
                }
            }

            return string.IsNullOrWhiteSpace(formulas) ? string.Empty : string.Format(DocumentFormulasPattern, formulas);
        }

        /// <summary>
        /// Save document content.
        /// </summary>
        /// <param name="document">The Aspose document.</param>
        /// <param name="documentStorageProvider">The document Storage provider.</param>
        public static void SaveContent(this Document document, IAsposeDocumentStorageProvider documentStorageProvider)
        {
            string formulas = document.GetFormulas();
            if (!string.IsNullOrEmpty(formulas))
            {
                documentStorageProvider.StoreFormulas(document, formulas);
            }
        }
        
        /// <summary>
        /// Insert the specific content document into the template document.
        /// </summary>
        /// <param name="templateDocument">The template document.</param>
        /// <param name="contentDocument">The content document.</param>
        /// <param name="bookmarkName">The bookmark name.</param>
        /// <param name="savedSectionBreaks">The section breaks in the template document.</param>
        /// <param name="smartContentInserterFactory">The smart content inserter factory.</param>
        /// <param name="documentStorageProvider">The document Storage provider.</param>
        /// <returns>Template Document with the content inserted.</returns>
        public static Document InsertContent(this Document templateDocument, Document contentDocument, string bookmarkName, IList<SectionStart> savedSectionBreaks, ISmartContentInserterFactory smartContentInserterFactory, IAsposeDocumentStorageProvider documentStorageProvider)
        {
            /*validation to check if objects in document*/
            Aspose.Words.Bookmark contentDocumentBookmark = contentDocument.Range.Bookmarks[ContentBookmark];

            /*if document does not have both ContentBookmark & bookmarkName*/
            if (contentDocumentBookmark == null || templateDocument.Range.Bookmarks[bookmarkName] == null || String.IsNullOrEmpty(contentDocumentBookmark.Text))
            {
                return templateDocument; 
            }
            SaveDocumentToFile(contentDocument, IgnoredRangeBookmarks[0], SaveFormat.Docx);

            PrepareContentFile(contentDocument, bookmarkName);

            //initializes the Smart Content Insert Container.
            ISmartContentInserter smartContentInserter = CreateContentInserter(smartContentInserterFactory, templateDocument);

            var newContentData = new SmartContentData(contentDocument, bookmarkName, InsertionMethod.Replace, InsertionFormatting.WordDefault, Enumerable.Empty<NamedValue>());

            smartContentInserter.InsertContents(new List<SmartContentData> { newContentData }, true);

            SaveDocumentToFile(templateDocument, IgnoredRangeBookmarks[0], SaveFormat.Dotx);

            templateDocument.RestoreSectionBreaks(savedSectionBreaks);

            RemoveContentAndSectionBookmarks(templateDocument);

            string templateProperties = templateDocument.GetDocumentVariableValue(TemplatePropertiesDefinitionTemplateVariable);
            string contentPropertyString = contentDocument.GetDocumentVariableValue(TemplatePropertiesInsertedObjectsVariable);

            /*merge the insert template Inserted Objects into the master template add update masterproperty */

            if (!string.IsNullOrWhiteSpace(contentPropertyString))
            {
                string updateDefinition = templateDocument.GetDocumentVariableValue(TemplatePropertiesUpdateDefinitionTemplateVariable);

                if (!string.IsNullOrWhiteSpace(updateDefinition))
                {
                    templateDocument.Variables[TemplatePropertiesUpdateDefinitionTemplateVariable] = TextOfTrueValue;
                }

                //Get the definition in the template.
                var templateDefinition = XDocument.Parse(templateProperties);

                //find the inserted properties set in the content file.

                var contentProperty = XDocument.Parse(contentPropertyString);

                /*read the inserted property*/

                foreach (XElement insertedDocumentProperty in contentProperty.Descendants(OawDocumentProperty))
                {
                    var documentPropertyNameString = string.Empty;

                    if (insertedDocumentProperty.Attribute(NameAttribute) != null)
                    {
                        documentPropertyNameString = insertedDocumentProperty.Attribute(NameAttribute).Value;
                    }

                    string oldInsertedDocumentPropertySearchPattern = String.Format(MergedInsertedObjectsSearchPattern, documentPropertyNameString);

                    var oldInsertedDocumentProperty = templateDefinition.XPathSelectElement(oldInsertedDocumentPropertySearchPattern);

                    /*replace the existing template Inserted Object*/

                    if (oldInsertedDocumentProperty != null)
                    {
                        oldInsertedDocumentProperty.ReplaceWith(insertedDocumentProperty);
                    }
                    else
                    {
                        templateDefinition.Root?.Add(insertedDocumentProperty);
                    }

                    templateDocument.Variables[TemplatePropertiesDefinitionTemplateVariable] = templateDefinition.Text();

                    var defaultTypeHasDocument = insertedDocumentProperty.Elements().Where(element => element.Attribute(TypeAttribute).Value == TypeAttributeDefaultValue).Select(element => element.Element(DocumentProperty)).FirstOrDefault();

                    if (defaultTypeHasDocument != null)
                    {
                        var defaultTypeUIDString = string.Empty;

                        if (defaultTypeHasDocument.Attribute(UIDAttribute) != null)
                        {
                            defaultTypeUIDString = defaultTypeHasDocument.Attribute(UIDAttribute).Value;
                        }

                        /*alter range and document change package on the customDocumentProperty*/

                        if (defaultTypeUIDString != OawcLanguageUID)
                        {
                            var defaultTypeHasField = insertedDocumentProperty.Elements().Where(element => element.Attribute(TypeAttribute).Value == TypeAttributeDefaultValue).Select(element => element.Element(TypeProperty)).FirstOrDefault();

                            XElement innerTagOfDefaultTypeHasField = null;

                            if (defaultTypeHasField != null)
                            {
                                innerTagOfDefaultTypeHasField = defaultTypeHasField.FirstNode as XElement;
                            }

                            if (innerTagOfDefaultTypeHasField != null)
                            {
                                /*profile type default to one custom document property */

                                string defaultTypeFieldString = string.Empty;

                                if (innerTagOfDefaultTypeHasField.Attribute(FieldAttribute) != null)
                                {
                                    defaultTypeFieldString = innerTagOfDefaultTypeHasField.Attribute(FieldAttribute).Value;
                                }

                                if (!String.IsNullOrWhiteSpace(documentPropertyNameString) && !String.IsNullOrWhiteSpace(defaultTypeUIDString) && !String.IsNullOrWhiteSpace(defaultTypeFieldString))
                                {
                                    string documentPropertySourceString = templateDocument.GetDocumentVariableValue(TemplatePropertiesDocumentPropertySourceVariable);

                                    if (!string.IsNullOrWhiteSpace(documentPropertySourceString))
                                    {
                                        string documentPropertySourceSearchPattern = String.Format(TemplateDocumentPropertySourceSearchPattern, defaultTypeUIDString, defaultTypeFieldString);
                                        var documentPropertySource = XDocument.Parse(documentPropertySourceString).XPathSelectElement(documentPropertySourceSearchPattern);

                                        var customDocumentProperty = string.Empty;

                                        if (documentPropertySource != null)
                                        {
                                            if (documentPropertySource.Attribute(ValueAttribute) != null)
                                            {
                                                customDocumentProperty = documentPropertySource.Attribute(ValueAttribute).Value;
                                            }
                                        }

                                        if (templateDocument.CustomDocumentProperties[documentPropertyNameString] != null)
                                        {
                                            templateDocument.CustomDocumentProperties[documentPropertyNameString].Value = customDocumentProperty;
                                        }
                                        else
                                        {
                                            templateDocument.CustomDocumentProperties.Add(documentPropertyNameString, customDocumentProperty);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                templateDocument.Variables[TemplatePropertiesDefinitionTemplateVariable] = templateDefinition.Text();
            }

            documentStorageProvider.MergeFormulas(contentDocument,templateDocument);

            return templateDocument;
        }

        public static File SaveDocumentToFile(this Document document, string fileName, SaveFormat saveFormat)
        {
            if (document.HasMacros)
            {
                document.RemoveMacros();
            }

            var outputStream = new MemoryStream();
            document.Save(outputStream, saveFormat);

            var outputFile = (File)outputStream.ToArray();
            outputFile.Name = fileName;

            return outputFile;
        }

        public static void ApplyStyleToContentBookmark(this Document destination, Document source)
        {
            var builder = new DocumentBuilder(source);

            SaveDocumentToFile(destination, IgnoredRangeBookmarks[0], SaveFormat.Dotx);

            if (source.Range.Bookmarks[ContentBookmark] != null && destination.Range.Bookmarks[ContentBookmark] != null)
            {
                var paragraph = (Paragraph)destination.Range.Bookmarks[ContentBookmark].BookmarkEnd.ParentNode;

                builder.MoveToBookmark(ContentBookmark);

                paragraph.ParagraphFormat.StyleName = builder.ParagraphFormat.StyleName;
            }
        }

        public static void UpdateTemplateDefinition(this Document document)
        {
            string setting = document.GetDocumentVariableValue(TemplatePropertiesUpdateDefinitionTemplateVariable);

            if (!string.IsNullOrWhiteSpace(setting))
            {
                if (setting == TextOfTrueValue)
                {
                    foreach (DictionaryEntry variable in document.Variables.Cast<DictionaryEntry>().ToList())
                    {
                        var key = variable.Key as string;

                        if (key.StartsWith(OawDocumentPropertiesPrefix) || key.StartsWith(OawDatePrefix) || key.StartsWith(OawPrintPrefix) || key.StartsWith(OawSendPrefix) || key.StartsWith(OawSavePrefix) || key.StartsWith(OawPrintRestorePrefix) || key.StartsWith(OawSendRestorePrefix) || key.StartsWith(OawSaveRestorePrefix))
                        {
                            document.Variables.Remove(key);
                        }
                    }
                    var templateDefinition = XDocument.Parse(document.Variables[TemplatePropertiesDefinitionTemplateVariable] ?? BlankDocumentTemplate);
                    var documentProperties = templateDefinition.Descendants(DocumentProperty);
                    foreach (var documentProperty in documentProperties.Where(listItem => !String.IsNullOrWhiteSpace(listItem.GetAttributeValueAsString(UIDAttribute))).GroupBy(listItem => listItem.GetAttributeValueAsString(UIDAttribute)).Select(groupedItem => new { Key = groupedItem.Key, Value = groupedItem.First() }))
                    {
                        if (documentProperty.Key != OawcWordBookmarkUID)
                        {
                            var elements = documentProperties.Where(x => x.Attribute(UIDAttribute) != null && x.Attribute(UIDAttribute).Value == documentProperty.Key);
                        
                            var profileList = new List<DocumentPropertyProfile>();                                

                            foreach (var element in elements)
                            {                             
                                XElement profile = element?.Parent;

                                // Reads the default profile type so client information is output with the same pattern.
                                var defaultTypeString = string.Empty;
                                if (profile != null && profile.Descendants(TypeProperty).FirstOrDefault() != null)
                                {
                                    defaultTypeString = profile.Descendants(TypeProperty).FirstOrDefault().GetAttributeValueAsString(TypeAttribute);
                                }

                                var typeString = profile.GetAttributeValueAsString(TypeAttribute);
                                var profileUidString = profile.GetAttributeValueAsString(UIDAttribute);
                                var sameAsDefaultString = profile.GetAttributeValueAsString(SameAsDefaultAttribute);

                                DocumentPropertyProfile documentPropertyProfile = profileList.GetTemplateDefinitionProfile(typeString, profileUidString, sameAsDefaultString);
                                if (typeString != TypeAttributeDefaultValue)
                                {
                                    profileList.GetTemplateDefinitionProfile(TypeAttributeDefaultValue, string.Empty, "0");
                                }                                

                                string objectTypeString = profile.Parent.Name.ToString();

                                string objectNameString = profile.Parent.GetAttributeValueAsString(NameAttribute);

                                var oawFormatTagString = string.Empty;
                                string xpath = string.Empty;
                                string attributeKey = FieldAttribute;

                                switch (defaultTypeString)
                                {
                                    case ObjectTypeOawDatabase:                                       

                                        if (objectTypeString == ObjectTypeOawPicture && typeString == TypeAttributeDefaultValue)
                                        {
                                            oawFormatTagString = (profile.Parent.Descendants("profile").FirstOrDefault(x => x.Attribute(TypeAttribute).Value == TypeAttributeDefaultValue).Descendants("format").FirstOrDefault()).ToString();
                                        }
                                        xpath = ObjectTypeOawDatabasePath;
                                        break;
                                    case ObjectTypeOawOutlook:
                                        xpath = ObjectTypeOawOutlookPath;
                                        break;
                                    case ObjectTypeOawRecipient:
                                        xpath = ObjectTypeOawRecipientPath;
                                        break;
                                    case ObjectTypeOawNote:
                                        xpath = ObjectTypeOawNotePath;
                                        break;
                                    case ObjectTypeOawCustomFields:
                                        xpath = ObjectTypeOawCustomFieldsPath;
                                        break;
                                    case ObjectTypeOawInterfaceDescription:
                                        xpath = ObjectTypeOawInterfaceDescriptionPath;
                                        break;
                                    case ObjectTypeOawLanguage:
                                        oawFormatTagString = string.Empty;

                                        if (objectTypeString == ObjectTypeOawPicture && typeString == TypeAttributeDefaultValue)
                                        {
                                            oawFormatTagString = (profile.Parent.Descendants("profile").FirstOrDefault(x => x.Attribute(TypeAttribute).Value == TypeAttributeDefaultValue).Descendants("format").FirstOrDefault()).ToString();
                                        }
                                        xpath = ObjectTypeOawLanguagePath;
                                        attributeKey = UIDAttribute;
                                        break;                                   
                                }

                                string oawItemIdentifierString = profile.GetAttributeFromXPath(xpath, attributeKey);                                  
                                documentPropertyProfile.Items.AddTemplateDefinitionProfileItemIfMissing(objectTypeString, objectNameString, oawItemIdentifierString, oawFormatTagString);                                
                            }

                            string documentPropertyProfileWritingText = string.Empty;
                            string uidString = documentProperty.Value.GetAttributeValueAsString(UIDAttribute);
                            string fieldListText = string.Empty;
                            foreach (var profile in profileList)
                            {
                                documentPropertyProfileWritingText += profile.Xml(uidString == OawcLanguageUID ? AdditionalDocumentPropertyTag : string.Empty);

                                if (uidString != OawcLanguageUID)
                                {
                                    if (String.IsNullOrEmpty(fieldListText))
                                    {
                                        fieldListText += profile.GetFieldList();
                                    }
                                    else
                                    {
                                        fieldListText += FieldListSeparatorCharacter + profile.GetFieldList();
                                    }
                                }                                
                            }

                            string fieldListXml = GetFieldListXml(fieldListText);                          

                            document.Variables[OawDocumentPropertiesPrefix + uidString] = String.Format(DocumentWritingTextPattern, fieldListXml, documentPropertyProfileWritingText);
                        }
                    }

                    var manualDates = templateDefinition.Descendants("OawDateManual");
                    string manualDateString = string.Empty;
                    foreach (XElement date in manualDates)
                    {
                        manualDateString += date.ToString();
                    }
                    if (!string.IsNullOrWhiteSpace(manualDateString))
                    {
                        document.Variables["OawDate.Manual"] = $"<document>{manualDateString}</document>";
                    }
                }
                document.Variables.Remove(TemplatePropertiesUpdateDefinitionTemplateVariable);
            }
        }

        public static string GetRangeBookmarkText(this string text)
        {
            string result = text;
            foreach (string replacedCharacter in ReplacedCharacterOfDocumentPropertyRangeBookmark)
            {
                result = result.Replace(replacedCharacter, string.Empty);
            }

            if (string.IsNullOrWhiteSpace(result))
            {
                result = string.Empty;
            }

            return Regex.Replace(result, AsposeDocumentPropertyRangeBookmarkTextSearchPattern, string.Empty).Replace(LineBreakCharacter, LineFeedCharacter);
        }

        public static IList<SectionStart> GetSectionBreaks(this Document document)
        {
            return document.Sections.Cast<Section>().Select(section => section.PageSetup.SectionStart).ToList();
        }

        public static void ProtectAndUpdateTemplateProperties(this Document document, ProtectionType protectionType = ProtectionType.NoProtection, string password = ReadFromPropertyValue)
        {
            if (document.ProtectionType != ProtectionType.NoProtection)
            {
                return;
            }

            string passwordStoredString = string.Empty;

            string passwordString = string.Empty;

            var usingTemporaryPassword = false;

            string propertiesOldString = document.Variables[TemplatePropertiesVariable];

            string propertiesXmlString = document.Variables[TemplatePropertiesVariable];

            string protectionTypeString = propertiesXmlString.GetElement(ProtectionTypeProperty);

            ProtectionType storedProtectionType = string.IsNullOrEmpty(protectionTypeString) ? ProtectionType.NoProtection : (ProtectionType)Enum.Parse(typeof(ProtectionType), protectionTypeString);

            ProtectionType protectionTypeData = string.IsNullOrEmpty(protectionTypeString)? ProtectionType.NoProtection: (ProtectionType)Enum.Parse(typeof(ProtectionType), protectionTypeString);

            string temporaryPassword = propertiesXmlString.GetTemplateProperty(TemporaryPasswordProperty);

            if (temporaryPassword.Length == 0)
            {
                passwordStoredString = propertiesXmlString.GetElement(PasswordProperty);

                passwordString = propertiesXmlString.GetTemplateProperty(PasswordProperty);
            }
            else
            {
                //Since temporaryPassword.Length != 0, we've used the temporary account.
                usingTemporaryPassword = true;
                passwordString = temporaryPassword;
            }

            if (password == ReadFromPropertyValue)
            {
                if (passwordString.Length > 0)
                {
                    passwordString = DocumentExtensionMethods.SimpleDecode(passwordString, 1);
                }

                if (passwordString.ToLowerInvariant() == NoPasswordValue.ToLowerInvariant())
                {
                    passwordString = string.Empty;
                }
            }
            else
            {
                usingTemporaryPassword = false;
                passwordString = password;
                protectionTypeData = protectionType;
            } 

            string passwordPropertyString = string.Empty; 

            if (passwordString != DoNothingValue)
            {
                if (!usingTemporaryPassword)
                {
                    passwordPropertyString = passwordString.Length == 0 ? NoPasswordValue : passwordString;

                    passwordPropertyString = DocumentExtensionMethods.SimpleEncode(passwordPropertyString, 1);

                    passwordPropertyString = passwordPropertyString.ElementSpecialCharReplace();

                    if (propertiesXmlString.Contains(PasswordProperty + ColonEqual))
                    {
                        if (passwordStoredString != passwordPropertyString)
                        {
                            propertiesXmlString = propertiesXmlString.Replace(PasswordProperty + ColonEqual + passwordStoredString, PasswordProperty + ColonEqual + passwordPropertyString);
                        }
                    }
                    else
                    {
                        propertiesXmlString = propertiesXmlString + PasswordProperty + ColonEqual + passwordPropertyString + PropertySeparator;
                    }

                    if (propertiesXmlString.Contains(ProtectionTypeProperty + ColonEqual))
                    {
                        if (storedProtectionType != protectionType)
                        {
                            propertiesXmlString = propertiesXmlString.Replace($"{ProtectionTypeProperty}{ColonEqual}{storedProtectionType.GetHashCode()}", $"{ProtectionTypeProperty}{ColonEqual}{protectionType.GetHashCode()}");
                        }
                    }
                    else
                    {
                        propertiesXmlString = propertiesXmlString + ProtectionTypeProperty + ColonEqual + protectionType.GetHashCode() + PropertySeparator;
                    }
                }

                document.Protect(protectionTypeData, passwordString);

                if (propertiesXmlString != propertiesOldString)
                {
                    document.Variables[TemplatePropertiesVariable] = propertiesXmlString;
                }
            }
        }

        public static void UnprotectAndUpdateTemplateProperties(this Document document, string password = ReadFromPropertyValue)
        {
            if (document.ProtectionType == ProtectionType.NoProtection)
            {
                return;
            }

            var propertiesXmlString = document.Variables[TemplatePropertiesVariable];

            var passwordString = DoNothingValue;

            if (password == ReadFromPropertyValue)
            {
                passwordString = propertiesXmlString.GetTemplateProperty(TemporaryPasswordProperty);
                if (passwordString.Length == 0)
                {
                    passwordString = propertiesXmlString.GetTemplateProperty(PasswordProperty);
                }

                if (passwordString.Length > 0)
                {
                    passwordString = DocumentExtensionMethods.SimpleDecode(passwordString, 1);
                }

                if (passwordString.ToLowerInvariant() == NoPasswordValue.ToLowerInvariant())
                {
                    passwordString = string.Empty;
                }
            }
            else
            {
                passwordString = password;
            }

            if (passwordString != DoNothingValue)
            {
                ProtectionType protectionType = document.ProtectionType;

                if (document.ProtectionType != ProtectionType.NoProtection && passwordString.Length > 0)
                {
                    document.Unprotect(passwordString);
                }

                var protectionTypeData = (ProtectionType)Enum.Parse(typeof(ProtectionType), propertiesXmlString.GetElement(ProtectionTypeProperty));
                if (protectionTypeData != protectionType)
                {
                    if (propertiesXmlString.Contains("protectionType" + ColonEqual))
                    {
                        propertiesXmlString = propertiesXmlString.Replace("protectionType" + ColonEqual + protectionTypeData, "protectionType" + ColonEqual + protectionType);
                    }
                    else
                    {
                        propertiesXmlString = propertiesXmlString + "protectionType" + ColonEqual + protectionType;
                    }
                }

                document.Variables[TemplatePropertiesVariable] = propertiesXmlString;
            }
        }

        public static string SimpleEncode(string targetText, int shift)
        {
            return HandleSimpleEncodingOrDecoding(targetText, shift);
        }

        /// <summary>
        /// Dedicated simple decoding method for documents. Simple version of Caesar shift.
        /// Warning: Unknown encodes within will not decode correctly, if said unknown consists of ASCII values lower than targetText char values.
        /// </summary>
        /// <param name="targetText">Text to decode</param>
        /// <param name="shift">Number of Unicode character set characters to move the values</param>
        /// <returns>Decoded string</returns>
        public static string SimpleDecode(string targetText, int shift)
        {
            return HandleSimpleEncodingOrDecoding(targetText, shift, false);
        }

        private static ISmartContentInserter CreateContentInserter(ISmartContentInserterFactory smartContentInserterFactory, Document document)
        {
            var documentDependency = new RuntimeContainerDependency<Document>(() => document);

            return smartContentInserterFactory.CreateInserter(null, null, null, documentDependency);
        }

        private static void PrepareContentFile(Document contentDocument, string bookmarkName)
        {
            var bookmarkNames = new List<string>();

            //remove range bookmarks
            foreach (Aspose.Words.Bookmark bookmark in contentDocument.Range.Bookmarks)
            {
                if (IgnoredRangeBookmarks.Contains(bookmark.Name) || bookmarkName == bookmark.Name)
                {
                    bookmarkNames.Add(bookmark.Name);
                }
            }

            foreach (string name in bookmarkNames)
            {
                if (contentDocument.Range.Bookmarks[name] != null)
                {
                    contentDocument.Range.Bookmarks[name].Remove();
                }
            }
        }

        private static void RemoveContentAndSectionBookmarks(Document templateDocument)
        {
            //remove the bookmark which is inserting
            var bookmarkNames = new List<string>();
            foreach (Aspose.Words.Bookmark bookmark in templateDocument.Range.Bookmarks)
            {
                string name = bookmark.Name;
                if (name == ContentBookmark || name.Contains(SectionBookmark))
                {
                    bookmarkNames.Add(name);
                }
            }

            foreach (string name in bookmarkNames)
            {
                templateDocument.Range.Bookmarks[name].Remove();
            }
        }

        private static void RestoreSectionBreaks(this Document document, IList<SectionStart> sectionBreakList)
        {
            for (var i = 0; i < sectionBreakList.Count; i++)
            {
                if (document.Sections[i] == null)
                {
                    return;
                }

                if (!document.Sections[i].PageSetup.SectionStart.Equals(sectionBreakList[i]))
                {
                    document.Sections[i].PageSetup.SectionStart = sectionBreakList[i];
                }
            }
        }

        private static bool CheckFormulaRecursive(Range range, FormulaLevel formulaLevel)
        {
            var formulaStartQualifier = formulaLevel == FormulaLevel.Type2 ? Formula2StartQualifier : Formula1StartQualifier;
            var findFormula = false;
            foreach (FormField field in range.FormFields)
            {
                switch (field.Type)
                {
                    case FieldType.FieldFormTextInput:
                        findFormula = field.TextInputDefault.Contains(formulaStartQualifier);
                        break;
                    case FieldType.FieldFormDropDown:
                        findFormula = field.DropDownItems.Cast<string>().Any(x => x.Contains(formulaStartQualifier));
                        break;
                }

                if (findFormula)
                {
                    break;
                }
            }

            findFormula = range.Text.Contains(formulaStartQualifier);

            return findFormula;
        }

        private static DocumentPropertyProfile GetTemplateDefinitionProfile(this ICollection<DocumentPropertyProfile> profileList, string type, string uid, string sameAsDefault)
        {
            DocumentPropertyProfile profile;

            if (!profileList.Any(docProfile => docProfile.HasSameKey(type, uid, sameAsDefault)))
            {
                profile = new DocumentPropertyProfile(type, uid, sameAsDefault);
                profileList.Add(profile);
            }
            else
            {
                profile = profileList.FirstOrDefault(docProfile => docProfile.HasSameKey(type, uid, sameAsDefault));
            }

            return profile;
        }

        private static void AddTemplateDefinitionProfileItemIfMissing(this ICollection<DocumentPropertyProfileItem> itemList, string itemType, string name, string field, string formatTag)
        {
            if (!itemList.Any(docPropItem => docPropItem.HasSameKey(itemType, name)))
            {
                itemList.Add(new DocumentPropertyProfileItem(itemType, name, field, formatTag));
            }
        }

        private static string GetFieldListXml(string fieldListText)
        {
            return string.IsNullOrWhiteSpace(fieldListText) ? string.Empty : String.Format(FieldListTextPattern, fieldListText);
        }

        /// <summary>
        /// Simple Caesar shift for direction:= isEncoding ? -shift : +shift (e.g. 3).
        /// </summary>
        /// <param name="targetText">Text to encode or decode.</param>
        /// <param name="shift">Number of Unicode character set characters to move the values.</param>
        /// <param name="isEncoding">True for Encoding, False for Decoding.</param>
        /// <returns>A simply encoded or decoded string.</returns>
        private static string HandleSimpleEncodingOrDecoding(string targetText, int shift, bool isEncoding = true)
        {
            var bytes = Encoding.ASCII.GetBytes(targetText);
            for (var i = 0; i < bytes.Length; i++)
            {
                if (isEncoding)
                {
                    bytes[i] = (byte)(bytes[i] - shift);
                }
                else
                {
                    bytes[i] = (byte)(bytes[i] + shift);
                }
            }

            return Encoding.ASCII.GetString(bytes);
        }
    }
}
