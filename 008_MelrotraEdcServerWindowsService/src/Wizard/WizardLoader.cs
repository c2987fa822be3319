/*
 * Answers wizard requests for a solution and project: it returns a template folder tree, the
 * master properties a template's wizard steps ask for, a template file's bytes, or a refilled
 * template-list cache. Each public method first calls LoadRequisite. That call stores the loaded
 * solution and a template loader in fields, sets the language context and thread culture, and
 * loads translations. Every later step reads those fields. Templates are collected from chooser
 * roots shown in Word or the tray menu and nested into folders by their relative paths. Master
 * properties are built from the DocumentProperty, OneClick and source databases and the solution
 * file's data items, optionally with table data serialized as XML or JSON.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Linq;
using System.ServiceModel.Web;
using System.Xml.Linq;
using System.Xml.XPath;

using Appccelerate.IO;
using Newtonsoft.Json;
using Melrotra.Core;
using Melrotra.Documents;
using Melrotra.Documents.DocumentFunctions;
using Melrotra.Dcml;
using Melrotra.Documents.Languages;
using Melrotra.Documents.Templates;
using Melrotra.Documents.Templates.Loading;
using Melrotra.Dcml.InstructionPreprocessing.DcmlFunctions.DataFunctions.AdoData;
using Melrotra.EdcServer.WindowsService.Contract;
using Melrotra.EdcServer.WindowsService.Orders;
using Melrotra.EdcServer.WindowsService.Solutions.Loading;
using Melrotra.EdcServer.WizardService.Contract;
using Melrotra.IO;
using Melrotra.IO.PathResolving;
using Melrotra.IO.PathResolving.Resolving;
using Melrotra.Languages;
using Melrotra.Solutions;
using Melrotra.Solutions.Loading;
using Melrotra.Solutions.Parsing;
using Melrotra.Solutions.SolutionParts.DataItems;
using Melrotra.Solutions.SolutionParts.DataItems.ChooserRoots;
using Melrotra.Solutions.SolutionParts.DataItems.Databases;
using Melrotra.Solutions.SolutionParts.DataItems.Shortcuts;
using Melrotra.Translations;

using FindFileByExtensionResult = Melrotra.Documents.Templates.FindFileByExtensionResult;
using Language = Melrotra.Languages.Language;
using System.Web;
using Melrotra.Dcml.Templates;
using System.IO;

namespace Melrotra.EdcServer.WindowsService.Wizard
{
    public class WizardLoader : IWizardLoader
    {
        /// <summary>
        /// Names of columns read from DatabaseRecord.Fields. IDName gives a property's Id and Label
        /// its display text. Name gives a field's Id in source databases. UID, Source and ID are
        /// passed to the loader as the column that fills each record's DataId.
        /// </summary>
        private const string DatabaseIDField = "ID";
        private const string DatabaseIDNameField = "IDName";
        private const string DatabaseLabelField = "Label";
        private const string DatabaseNameField = "Name";
        private const string DatabaseTypeField = "Type";
        private const string DatabaseUIDField = "UID";
        private const string DatabaseSourceField = "Source";
        /// <summary>
        /// Names matched against DatabaseDataItem.Name in LoadDatabase to pick which solution
        /// database to open.
        /// </summary>
        private const string DocumentPropertyDataItemId = "DocumentProperty";
        /// <summary>
        /// Query name passed to AdoDataHelper.GetData in GetDataPart.
        /// </summary>
        private const string DataTablesQueriesName = "DataTables";
        /// <summary>
        /// Table names passed to the database loader: FD for field definitions and Data for the
        /// language list.
        /// </summary>
        private const string FDTableName = "FD";
        private const string DataTableName = "Data";
        /// <summary>
        /// Compared case-insensitively with the request's FieldValues; a match makes the response
        /// carry table data.
        /// </summary>
        private const string FieldValuesAllValue = "All";
        private const string OneClickDataItemId = "OneClick";
        private const string LanguageDataItemId = "Language";
        /// <summary>
        /// Turns a data item uid into the Source value that DocumentProperty records carry. For
        /// example, uid "u1" becomes "prj.u1".
        /// </summary>
        private const string DocumentPropertyDatabaseSourceFieldSyntax = "prj.{0}";
        private const char SourceFieldSeparator = '.';
        /// <summary>
        /// XPath evaluated relative to a data item element; it selects that item's Field
        /// definitions, whose IDName and Label attributes become fields.
        /// </summary>
        private const string DataItemOawRecipientFieldPath = "./Type/OawRecipient/FD/Field";
        private const string DataItemOawCustomFieldsFieldPath = "./Type/OawCustomFields/FD/Field";
        /// <summary>
        /// Name given to the first table of a data set, so the XML elements or the JSON property in
        /// GetDataPart are called Value.
        /// </summary>
        private const string DataTableDefaultName = "Value";
        /// <summary>
        /// Text that GetDataPart removes from DataSet.GetXml output so that only the row elements
        /// remain. It matches only if the output uses exactly this root tag and
        /// Environment.NewLine.
        /// </summary>
        private static readonly string DatasetStartTagAfterConvertToXml = "<NewDataSet>" + Environment.NewLine;
        private static readonly string DatasetEndTagAfterConvertToXml = Environment.NewLine + "</NewDataSet>";
        private readonly ServiceSolutionLoader serviceSolutionLoader;
        private readonly SolutionFileReader solutionFileReader;
        private readonly IEnvironmentFolder environmentFolder;
        private readonly ILanguageContextHost languageContextHost;
        private readonly LanguageDecider languageDecider;
        private readonly CurrentThreadCultureChanger currentThreadCultureChanger;
        private readonly TranslationLoader translationLoader;
        private readonly InstalledTranslationSourcePathProvider installedTranslationSourcePathProvider;
        private readonly IPathResolverFactory pathResolverFactory;
        private readonly ITemplateLoaderFactory templateLoaderFactory;
        private readonly TemplateLocator templateLocator;
        private readonly DocumentFunctionConsumer documentFunctionConsumer;
        private readonly DatabaseLoader databaseLoader;
        private readonly AdoDataHelper adoDataHelper;
        private readonly ITemplateReader templateReader;
        private readonly IFileSystem fileSystem;

        /// <summary>
        /// Per-request state. LoadRequisite overwrites the container and template loader on every
        /// public call. solutionFile is set only by the methods that read the solution file, and
        /// CreateMasterPropertyFromDocumentProperty depends on it.
        /// </summary>
        private DocumentsSolutionContainer documentsSolutionContainer;
        private XDocument solutionFile;
        private ITemplateLoader templateLoader;
        /// <summary>
        /// Filled by CheckAndLoadDatabase on first use. LoadRequisite does not reset them, so once
        /// loaded they keep their records for the life of this instance. A database that was
        /// missing stays null and is looked up again on the next call.
        /// </summary>
        private IList<DatabaseRecord> documentPropertyDatabase;
        private IList<DatabaseRecord> oneClickDatabase;
        private IList<DatabaseRecord> languageDatabase;

        public WizardLoader(
            ServiceSolutionLoader serviceSolutionLoader,
            SolutionFileReader solutionFileReader,
            IEnvironmentFolder environmentFolder,
            ILanguageContextHost languageContextHost,
            LanguageDecider languageDecider,
            CurrentThreadCultureChanger currentThreadCultureChanger,
            TranslationLoader translationLoader,
            InstalledTranslationSourcePathProvider installedTranslationSourcePathProvider,
            IPathResolverFactory pathResolverFactory,
            ITemplateLoaderFactory templateLoaderFactory,
            TemplateLocator templateLocator,
            DocumentFunctionConsumer documentFunctionConsumer,
            DatabaseLoader databaseLoader,
            AdoDataHelper adoDataHelper,
            ITemplateReader templateReader,
            IFileSystem fileSystem)
        {
            this.serviceSolutionLoader = serviceSolutionLoader;
            this.solutionFileReader = solutionFileReader;
            this.environmentFolder = environmentFolder;
            this.languageContextHost = languageContextHost;
            this.languageDecider = languageDecider;
            this.currentThreadCultureChanger = currentThreadCultureChanger;
            this.translationLoader = translationLoader;
            this.installedTranslationSourcePathProvider = installedTranslationSourcePathProvider;
            this.pathResolverFactory = pathResolverFactory;
            this.templateLoaderFactory = templateLoaderFactory;
            this.templateLocator = templateLocator;
            this.documentFunctionConsumer = documentFunctionConsumer;
            this.databaseLoader = databaseLoader;
            this.adoDataHelper = adoDataHelper;
            this.templateReader = templateReader;
            this.fileSystem = fileSystem;
        }

        /// <summary>
        /// Template extensions come from the WindowsService.TemplateExtensions app setting, split
        /// on '|'. A missing or empty setting gives an empty array, so no file qualifies. The
        /// setting is read again on every access.
        /// </summary>
        private string[] TemplateExtensions
        {
            get
            {
                string templateExtensions = ConfigurationManager.AppSettings["WindowsService.TemplateExtensions"];
                return !string.IsNullOrEmpty(templateExtensions) ? templateExtensions.Split('|') : new string[] { };
            }
        }

        /// <summary>
        /// Builds the template tree. Chooser roots shown in Word or the tray menu are ordered by
        /// Label, searched for files with the configured extensions, and the results are nested
        /// into folders labelled in the decided language.
        /// </summary>
        public TemplatesListReponse GetTemplatesList(GetTemplatesListRequest getTemplatesListRequest)
        {
            LoadRequisite(getTemplatesListRequest.SolutionId, getTemplatesListRequest.ProjectId, out AbsoluteFilePath solutionFilePath);
            IReadOnlyList<ChooserRootDataItem> chooserRoots = GetChooserRoots(documentsSolutionContainer);

            List<AbsoluteFolderPath> activatedChooserRootFolderPaths = chooserRoots
                .Where(x => x.ShowInTemplateChooserWord || x.ShowInTemplateChooserTrayMenu)
                .OrderBy(x => x.Label)
                .Select(x => x.AbsoluteFolderPath)
                .ToList();

            // The root paths are passed in Label order, so template results arrive grouped by that
            // order, and top-level folders are created in the order their first template appears.
            IEnumerable<FindFileByExtensionResult> templatePathList = templateLocator.FindByExtensionList(TemplateExtensions, activatedChooserRootFolderPaths);
            Language decidedLanguage = DecideLanguage(getTemplatesListRequest.LanguageCode);

            return CreateTemplatesList(chooserRoots, templatePathList, (string)decidedLanguage);
        }

        /// <summary>
        /// Loads the template with the requested Id from the activated chooser roots and reads its
        /// DocumentWizardSteps string, which decides which master properties are returned. The
        /// solution file is read here because the recipient and custom-field properties query its
        /// data items.
        /// </summary>
        public MasterPropertiesListResponse GetMasterPropertiesList(GetMasterPropertiesListRequest getMasterPropertiesListRequest)
        {
            LoadRequisite(getMasterPropertiesListRequest.SolutionId, getMasterPropertiesListRequest.ProjectId, out AbsoluteFilePath solutionFilePath);
            solutionFile = solutionFileReader.Read(solutionFilePath);
            List<AbsoluteFolderPath> activatedChooserRootFolderPaths = GetChooserRoots(documentsSolutionContainer)
                .Where(x => x.ShowInTemplateChooserWord || x.ShowInTemplateChooserTrayMenu)
                .Select(x => x.AbsoluteFolderPath)
                .ToList();
            string documentWizardSteps = templateLoader.LoadTemplate(getMasterPropertiesListRequest.Id, activatedChooserRootFolderPaths).DocumentWizardSteps;
            Language decidedLanguage = DecideLanguage(getMasterPropertiesListRequest.LanguageCode);
            return CreateMasterPropertiesList(documentWizardSteps, (string)decidedLanguage, getMasterPropertiesListRequest.FieldValues, getMasterPropertiesListRequest.ResponseFormat);
        }

        /// <summary>
        /// Finds the named template file under the activated chooser roots, loads its bytes and
        /// returns them with the file's name, without its folder, as the download name.
        /// </summary>
        public FileDownloadResponse DownloadTemplate(DownloadTemplateRequest downloadTemplateRequest)
        {
            LoadRequisite(downloadTemplateRequest.SolutionId, downloadTemplateRequest.ProjectId, out AbsoluteFilePath solutionFilePath);
            solutionFile = solutionFileReader.Read(solutionFilePath);
            List<AbsoluteFolderPath> activatedChooserRootFolderPaths = GetChooserRoots(documentsSolutionContainer)
                .Where(x => x.ShowInTemplateChooserWord || x.ShowInTemplateChooserTrayMenu)
                .Select(x => x.AbsoluteFolderPath)
                .ToList();
            AbsoluteFilePath templateFilePath = templateLoader.LoadTemplateFileLocation(downloadTemplateRequest.TemplateFileName, activatedChooserRootFolderPaths);
            global::Melrotra.IO.File file = fileSystem.LoadFrom(templateFilePath);
            // FileInfo.Name strips the folder part. For example, a template at
            // "C:\T\Letters\a.dotx" is downloaded as "a.dotx".
            string fileName = new FileInfo((string)(AbsolutePath)templateFilePath).Name;
            return ResponseFactory.CreateFileDownloadResponseWithFile((byte[])file, fileName);
        }

        /// <summary>
        /// Clears the shared template-list cache, then rebuilds entries for the solution's popular
        /// language codes. Each entry is built by running GetTemplatesList, so this request costs
        /// one full template search per code.
        /// </summary>
        public void ClearTemplateListCache(ClearTemplateListCacheRequest clearTemplateListCacheRequest)
        {
            // The cache is cleared before the refill, so AddPopularValuesToCache can use
            // Dictionary.Add without hitting keys from an earlier fill.
            if (TemporaryDataHolder.TemplateListGetResult != null)
            {
                TemporaryDataHolder.TemplateListGetResult.Clear();
            }

            LoadRequisite(clearTemplateListCacheRequest.SolutionId, clearTemplateListCacheRequest.ProjectId, out AbsoluteFilePath solutionFilePath);
            // Reads the Language database's Data table ordered by ID, limited to rows with ID
            // below 10, with ID as each record's DataId. This runs only if languageDatabase is
            // still null.
            CheckAndLoadDatabase(ref languageDatabase, LanguageDataItemId, DataTableName, DatabaseIDField, @"WHERE ID < 10 ORDER BY ID");

            List<string> languageCodes = CreatePopularLanguageCodeList();
            AddPopularValuesToCache(languageCodes, clearTemplateListCacheRequest.SolutionId, clearTemplateListCacheRequest.ProjectId);
        }

        /// <summary>
        /// Order matters: the solution container must be loaded first, because the template loader,
        /// the default language and the translation path are all read from it. Each public method
        /// calls this before touching any other field.
        /// </summary>
        private void LoadRequisite(string solutionId, string projectId, out AbsoluteFilePath solutionFilePath)
        {
            var solutionAndProject = new SolutionAndProject(solutionId, projectId);
            // Sets the shared container that GetTemplateLoader, DecideLanguage, GetChooserRoots
            // and the database helpers all read.
            documentsSolutionContainer = TryLoadSolution(serviceSolutionLoader, solutionAndProject, out solutionFilePath);
            templateLoader = GetTemplateLoader();
            // The solution's default language is pushed onto the language context and applied to
            // the current thread's culture before translations load, so later text lookups on this
            // thread use it.
            SetLanguageContextAndCurrentThreadCulture(documentsSolutionContainer.DefaultLanguage.Value);
            translationLoader.Load(documentsSolutionContainer.LanguageDatabase.Path, installedTranslationSourcePathProvider.GetAbsoluteFilePath());
        }

        /// <summary>
        /// Any exception from loading, whatever its type, becomes a ResourceNotFoundException. Only
        /// the original message is kept, embedded in the new message together with the solution and
        /// project ids.
        /// </summary>
        private DocumentsSolutionContainer TryLoadSolution(ServiceSolutionLoader solutionLoader, SolutionAndProject solutionAndProject, out AbsoluteFilePath solutionFilePath)
        {
            try
            {
                return solutionLoader.Load(solutionAndProject, (InstructionMetadata)null, SolutionLocations.Repository, out solutionFilePath);
            }
            catch (Exception exception)
            {
                throw new ResourceNotFoundException(SolutionNotFoundMessage(solutionAndProject.SolutionId, solutionAndProject.ProjectId, exception.Message));
            }
        }

        private string SolutionNotFoundMessage(string solutionId, string projectId, string errorMessage)
        {
            return $"cannot load the solution `{solutionId}` and project `{projectId}`.{Environment.NewLine}Error content : {errorMessage}";
        }

        /// <summary>
        /// Materialized to a list so the roots can be enumerated again for every template in
        /// GetFolderLabel.
        /// </summary>
        private IReadOnlyList<ChooserRootDataItem> GetChooserRoots(DocumentsSolutionContainer solutionContainer)
        {
            return solutionContainer.ChooserRootDataItems.ChooserRoots.ToList();
        }

        private void SetLanguageContextAndCurrentThreadCulture(Language documentLanguage)
        {
            languageContextHost.PushLanguage(documentLanguage);
            currentThreadCultureChanger.ChangeCulture(documentLanguage);
        }

        /// <summary>
        /// The path resolver combines the environment folder with the solution's shortcut data
        /// items turned into custom shortcuts. The resulting template loader resolves template ids
        /// and file names within chooser roots.
        /// </summary>
        private ITemplateLoader GetTemplateLoader()
        {
            IPathResolver pathResolver = pathResolverFactory.Create(environmentFolder, documentsSolutionContainer.ShortcutDataItems.ToCustomShortcuts());
            StatementMetadata statementMetadata = CreateEmptyStatementMetadata();
            return templateLoaderFactory.Create(pathResolver, statementMetadata);
        }

        /// <summary>
        /// The parsed request code is passed with the solution default to the decider, which
        /// returns the language by its priority or the default.
        /// </summary>
        private Language DecideLanguage(string languageCode)
        {
            Optional<Language> optionalLanguageCode = LanguageParser.Parse(languageCode);
            return languageDecider.DecideLanguageByPriorityOrDefault(optionalLanguageCode, documentsSolutionContainer.DefaultLanguage);
        }

        private static StatementMetadata CreateEmptyStatementMetadata()
        {
            return new StatementMetadata(null, Optional<string>.CreateNotSet());
        }

        /// <summary>
        /// For each found template, the first relative path segment names its chooser root, and the
        /// root's label becomes the top-level folder name; roots with the same label share one
        /// folder. Files lying directly in a root have only one segment and are skipped. The
        /// remaining path is handed to CreateStructureAndTemplate to nest subfolders and the
        /// template.
        /// </summary>
        private TemplatesListReponse CreateTemplatesList(
            IEnumerable<ChooserRootDataItem> chooserRoots,
            IEnumerable<FindFileByExtensionResult> templatePathList,
            string languageCode)
        {
            var templatesListReponse = new TemplatesListReponse
            {
                Structure = new Structure
                {
                    FolderList = new FolderList()
                }
            };

            foreach (FindFileByExtensionResult templatePath in templatePathList)
            {
                string[] folderPath = templatePath.RelativeFilePath.Split(Path.DirectorySeparatorChar);
                string rootFolderName = folderPath[0];
                // The label is looked up before the single-segment skip, so every found file needs
                // a matching chooser root, since First in GetFolderLabel throws when none matches.
                string targetFolderLabel = GetFolderLabel(chooserRoots, templatePath, languageCode);
                // A blank or whitespace label falls back to the root folder's own name.
                targetFolderLabel = string.IsNullOrWhiteSpace(targetFolderLabel) ? rootFolderName : targetFolderLabel;
                if (folderPath.Count() == 1)
                {
                    continue;
                }

                Folder targetFolder;
                if (templatesListReponse.Structure.FolderList.All(x => x.Name != targetFolderLabel))
                {
                    targetFolder = new Folder { Name = targetFolderLabel };
                    templatesListReponse.Structure.FolderList.Add(targetFolder);
                }
                else
                {
                    targetFolder = templatesListReponse.Structure.FolderList.FirstOrDefault(x => x.Name == targetFolderLabel);
                }

                // Removes the root segment and one separator. For example, with '\' as separator,
                // "Letters\Sub\a.dotx" has root "Letters" (7 characters) and becomes "Sub\a.dotx"
                // after skipping 8 characters.
                string relativeFilePathWithoutRootFolder = templatePath.RelativeFilePath.Substring(rootFolderName.Length + Path.DirectorySeparatorChar.ToString().Length);
                var targetTemplatePath = new FindFileByExtensionResult(templatePath.AbsoluteFilePath, relativeFilePathWithoutRootFolder);
                CreateStructureAndTemplate(targetTemplatePath, ref targetFolder, languageCode);
                // Runs after every template, so a top-level folder created for a file that added
                // nothing is dropped again. A folder that already held content is kept.
                templatesListReponse.Structure.FolderList = RemoveEmptyFolder(templatesListReponse.Structure.FolderList, targetFolder);
            }

            return templatesListReponse;
        }

        /// <summary>
        /// Finds the chooser root whose absolute path occurs in the template's absolute path and
        /// whose last folder name equals the template's first relative segment. It returns that
        /// root's label through CheckAndExecuteMapping.
        /// </summary>
        private string GetFolderLabel(IEnumerable<ChooserRootDataItem> chooserRoots, FindFileByExtensionResult templatePath, string languageCode)
        {
            string rootFolderNameFromTemplatePath = templatePath.RelativeFilePath.Split(Path.DirectorySeparatorChar).First();

            // A root path ending in a separator splits with an empty last segment, so the
            // second-to-last one is taken. For example, "C:\T\Letters\" gives [C:, T, Letters, ""]
            // and then "Letters".
            string label = (from root in chooserRoots
                            let rootPath = root.AbsoluteFolderPath.ToString()
                            let splittedRootPath = rootPath.Split(Path.DirectorySeparatorChar)
                            let splittedRootCount = splittedRootPath.Count()
                            let rootFolderName = string.IsNullOrWhiteSpace(splittedRootPath.Last()) ?
                                                 splittedRootPath[splittedRootCount - 2] :
                                                 splittedRootPath.Last()
                            where templatePath.AbsoluteFilePath.ToString().Contains(rootPath) &&
                                  rootFolderName == rootFolderNameFromTemplatePath
                            select root.Label).First();

            return CheckAndExecuteMapping(label, languageCode);
        }

        /// <summary>
        /// Walks the relative path one segment at a time. Each folder segment is found or created
        /// by name under targetFolder and the rest of the path is passed to the recursive call. The
        /// last segment is the file, which becomes a Template when its extension is configured.
        /// </summary>
        private void CreateStructureAndTemplate(FindFileByExtensionResult targetTemplatePath, ref Folder targetFolder, string languageCode)
        {
            string targetItemPath = targetTemplatePath.RelativeFilePath;
            string[] splittedTargetItemPath = targetItemPath.Split(Path.DirectorySeparatorChar);
            string targetItemName = splittedTargetItemPath[0];

            if (splittedTargetItemPath.Count() == 1)
            {
                try
                {
                    string extension = Path.GetExtension(targetItemName);
                    // Path.GetExtension keeps the dot and the value is lowercased, so a configured
                    // entry matches only if it is lowercase and includes its dot, for example
                    // ".dotx".
                    if (extension == null || !TemplateExtensions.Contains(extension.ToLowerInvariant()))
                    {
                        return;
                    }

                    string id = Path.GetFileNameWithoutExtension(splittedTargetItemPath[0]);
                    // The display name is read from the template file in the decided language. A
                    // blank result falls back to the file name without its extension.
                    string name = templateReader.GetTemplateDisplayName((string)(AbsolutePath)targetTemplatePath.AbsoluteFilePath, languageCode);
                    string fileName = new FileInfo((string)(AbsolutePath)targetTemplatePath.AbsoluteFilePath).Name;

                    var template = new Template
                    {
                        Id = id,
                        Name = string.IsNullOrWhiteSpace(name) ? id : name,
                        FileName = fileSystem.FileExists(targetTemplatePath.AbsoluteFilePath) ? fileName : string.Empty
                    };

                    // TemplateList is created only when the first template is added, so folders
                    // that hold only subfolders keep a null TemplateList.
                    if (targetFolder.TemplateList == null)
                    {
                        targetFolder.TemplateList = new TemplateList();
                    }

                    targetFolder.TemplateList.Add(template);
                }
                catch (Exception)
                {
                }
            }
            else
            {
                // FolderList is created lazily, as is TemplateList. A subfolder created here stays
                // even if its files are later rejected, since RemoveEmptyFolder only checks the
                // top-level folder.
                if (targetFolder.FolderList == null)
                {
                    targetFolder.FolderList = new FolderList();
                }

                Folder newTargetFolder;
                if (targetFolder.FolderList.All(x => x.Name != targetItemName))
                {
                    newTargetFolder = new Folder { Name = targetItemName };
                    targetFolder.FolderList.Add(newTargetFolder);
                }
                else
                {
                    newTargetFolder = targetFolder.FolderList.FirstOrDefault(x => x.Name == targetItemName);
                }

                // Strips the current segment and one separator before recursing. For example,
                // "Sub\a.dotx" becomes "a.dotx", which reaches the single-segment case.
                string relativeTargetItemPathWithoutTargetItemName = targetItemPath.Substring((targetItemName.Length + Path.DirectorySeparatorChar.ToString().Length));
                var newTargetTemplatePath = new FindFileByExtensionResult(targetTemplatePath.AbsoluteFilePath, relativeTargetItemPathWithoutTargetItemName);

                CreateStructureAndTemplate(newTargetTemplatePath, ref newTargetFolder, languageCode);
            }
        }

        private string CheckAndExecuteMapping(string text, string languageCode)
        {
            // Text is handed to the document function engine only when HTML-decoding changes it or
            // it parses as XML. Plain labels are returned unchanged. For example, "&lt;x/&gt;"
            // decodes to "<x/>" and is executed.
            // WebUtility decodes as HttpUtility does on .NET Framework; under Mono HttpUtility hands the app's configuration to
            // System.Web's, which drops the app settings.
            string resultantString = System.Net.WebUtility.HtmlDecode(text);
            if (resultantString != text || resultantString.IsValidXml())
            {
                return documentFunctionConsumer.Execute(resultantString, languageCode);
            }

            return text;
        }

        /// <summary>
        /// Removes targetFolder from the list when it has neither subfolders nor templates,
        /// treating null and empty lists alike. The same list instance is returned.
        /// </summary>
        private FolderList RemoveEmptyFolder(FolderList folderList, Folder targetFolder)
        {
            if ((targetFolder.FolderList == null || targetFolder.FolderList.Count == 0) &&
                (targetFolder.TemplateList == null || targetFolder.TemplateList.Count == 0))
            {
                folderList.Remove(targetFolder);
            }

            return folderList;
        }

        /// <summary>
        /// The wizard steps string is tested for the characters 2, 4 and 1 as substrings. The
        /// properties are added in a fixed order: recipient, then custom fields, then personal
        /// profile. For example, "124" yields all three groups, and "3" yields an empty list.
        /// </summary>
        private MasterPropertiesListResponse CreateMasterPropertiesList(string documentWizardSteps, string languageCode, string fieldValues, WebMessageFormat responseFormat)
        {
            var masterPropertiesListResponse = new MasterPropertiesListResponse
            {
                MasterPropertyList = new MasterPropertyList()
            };

            if (documentWizardSteps.Contains("2"))
            {
                MasterProperty masterPropertyOfRecipient = CreateMasterPropertyOfRecipient(languageCode);
                // A null property means no DocumentProperty record matched the data item, so the
                // group is left out.
                if (masterPropertyOfRecipient != null)
                {
                    masterPropertiesListResponse.MasterPropertyList.Add(masterPropertyOfRecipient);
                }
            }

            if (documentWizardSteps.Contains("4"))
            {
                MasterProperty masterPropertyOfCustomFields = CreateMasterPropertyOfCustomFields(languageCode);
                if (masterPropertyOfCustomFields != null)
                {
                    masterPropertiesListResponse.MasterPropertyList.Add(masterPropertyOfCustomFields);
                }
            }

            if (documentWizardSteps.Contains("1"))
            {
                // fieldValues must not be null, since it is lowercased before the comparison with
                // "All".
                bool getDataFlag = fieldValues.ToLowerInvariant() == FieldValuesAllValue.ToLowerInvariant();
                IList<MasterProperty> masterPropertyListOfPersonalProfile = CreateMasterPropertyOfPersonalProfile(languageCode, getDataFlag, responseFormat, out DataList dataList);

                if (masterPropertyListOfPersonalProfile != null)
                {
                    foreach (MasterProperty masterPropertyOfPersonalProfile in masterPropertyListOfPersonalProfile)
                    {
                        masterPropertiesListResponse.MasterPropertyList.Add(masterPropertyOfPersonalProfile);
                    }
                }

                // The data list is attached only when values were requested; otherwise DataList
                // keeps whatever the response type sets by default.
                if (getDataFlag)
                {
                    masterPropertiesListResponse.DataList = dataList;
                }
            }

            return masterPropertiesListResponse;
        }

        private MasterProperty CreateMasterPropertyOfRecipient(string languageCode)
        {
            return CreateMasterPropertyFromDocumentProperty(languageCode, "OawRecipient", DataItemOawRecipientFieldPath);
        }

        private MasterProperty CreateMasterPropertyOfCustomFields(string languageCode)
        {
            return CreateMasterPropertyFromDocumentProperty(languageCode, "OawCustomFields", DataItemOawCustomFieldsFieldPath);
        }

        /// <summary>
        /// Builds one master property for each DocumentProperty record whose DataId equals a
        /// distinct Type value found in the OneClick database's FD table. When Source names a
        /// database by UId, that database's FD records become the fields. With getDataFlag, each
        /// source database's table data is added to dataList at most once.
        /// </summary>
        private IList<MasterProperty> CreateMasterPropertyOfPersonalProfile(string languageCode, bool getDataFlag, WebMessageFormat responseFormat, out DataList dataList)
        {
            // LoadDatabase returns null for a missing database, so the foreach below requires the
            // OneClick database to exist.
            CheckAndLoadDatabase(ref oneClickDatabase, OneClickDataItemId, FDTableName, DatabaseSourceField);

            var masterPropertyListOfPersonalProfile = new List<MasterProperty>();
            var sourceFieldProcessedList = new ArrayList();
            var dataListIdList = new ArrayList();
            dataList = new DataList();

            foreach (DatabaseRecord masterPropertyRecord in oneClickDatabase)
            {
                string dataType = masterPropertyRecord.Fields.FirstOrDefault(x => x.Name == DatabaseTypeField).Value;
                // Each Type value is processed once; repeated OneClick records of the same type
                // add nothing.
                if (!sourceFieldProcessedList.Contains(dataType))
                {
                    // DocumentProperty is loaded again for every distinct type, here with UID as
                    // the DataId column, which differs from the cached copy keyed by Source.
                    IList<DatabaseRecord> documentPropertyRecordList = LoadDatabase(DocumentPropertyDataItemId, string.Empty, DatabaseUIDField);
                    foreach (DatabaseRecord documentPropertyRecord in documentPropertyRecordList)
                    {
                        if (documentPropertyRecord.DataId != dataType)
                        {
                            continue;
                        }

                        var masterProperty = new MasterProperty();
                        var masterPropertyData = new Data();

                        masterProperty.Id = documentPropertyRecord.Fields.First(x => x.Name == DatabaseIDNameField).Value;
                        string label = documentPropertyRecord.Fields.First(x => x.Name == DatabaseLabelField).Value;
                        masterProperty.Name = CheckAndExecuteMapping(label, languageCode);
                        string sourceField = documentPropertyRecord.Fields.First(x => x.Name == DatabaseSourceField).Value;
                        // The Source value is split on '.', and the second part is taken as a
                        // database UId. For example, "prj.ABC" selects the database whose UId is
                        // "ABC". A value without a '.' leaves the property without SourceId or
                        // FieldList.
                        string[] splittedSourceField = sourceField.Split(SourceFieldSeparator);

                        if (splittedSourceField.Length > 1)
                        {
                            // First throws if no solution database has that UId.
                            DatabaseDataItem database = documentsSolutionContainer.DatabaseDataItems.Databases.First(x => x.UId == splittedSourceField[1]);
                            masterProperty.SourceId = database.Name;

                            IList<DatabaseRecord> databaseRecordList = LoadDatabase(database.Name, FDTableName, DatabaseIDField);
                            var fieldList = new FieldList();
                            foreach (DatabaseRecord databaseRecord in databaseRecordList)
                            {
                                string id = string.Empty;
                                string name = string.Empty;
                                // In source databases, the Name column supplies the field Id and
                                // the Label column its display name. A record lacking either
                                // column gets an empty string for it.
                                foreach (NamedValue namedValue in databaseRecord.Fields)
                                {
                                    if (namedValue.Name == DatabaseNameField)
                                    {
                                        id = namedValue.Value;
                                    }

                                    if (namedValue.Name == DatabaseLabelField)
                                    {
                                        name = namedValue.Value;
                                    }
                                }

                                var field = new Field { Id = id, Name = CheckAndExecuteMapping(name, languageCode) };
                                fieldList.Add(field);
                            }

                            masterProperty.FieldList = fieldList;

                            // dataListIdList records which databases already supplied data. A
                            // second property drawing on the same database gets no Data entry, so
                            // each database's data appears once.
                            if (getDataFlag && !dataListIdList.Contains(database.Name))
                            {
                                masterPropertyData.Id = database.Name;
                                string values = GetDataPart(database.AbsoluteFilePath, responseFormat);
                                masterPropertyData.Values = values;
                                dataListIdList.Add(database.Name);
                            }
                        }

                        masterPropertyListOfPersonalProfile.Add(masterProperty);
                        // Data is added only when this property filled it: Id is set and Values is
                        // non-null, which is not the case for properties without a source database
                        // or with an already-listed one.
                        if (getDataFlag && !string.IsNullOrWhiteSpace(masterPropertyData.Id) && masterPropertyData.Values != null)
                        {
                            dataList.Add(masterPropertyData);
                        }
                    }

                    sourceFieldProcessedList.Add(dataType);
                }
            }

            return masterPropertyListOfPersonalProfile;
        }

        /// <summary>
        /// Loads into the referenced field only when it is null, so later calls reuse the first
        /// records even if the arguments differ.
        /// </summary>
        private void CheckAndLoadDatabase(ref IList<DatabaseRecord> targetDatabase, string databaseName, string tableName = "", string dataIdIdentifier = "", string conditionalStatement = "")
        {
            if (targetDatabase != null)
            {
                return;
            }

            targetDatabase = LoadDatabase(databaseName, tableName, dataIdIdentifier, conditionalStatement);
        }

        /// <summary>
        /// Selects the solution database whose Name equals databaseName; null when none does. The
        /// table name, DataId column and condition are passed through to the loader, and the result
        /// is materialized to a list.
        /// </summary>
        private IList<DatabaseRecord> LoadDatabase(string databaseName, string tableName = "", string dataIdIdentifier = "", string conditionalStatement = "")
        {
            DatabaseDataItem database = documentsSolutionContainer.DatabaseDataItems.Databases.FirstOrDefault(x => x.Name == databaseName);
            if (database == null)
            {
                return null;
            }

            return databaseLoader.Load(database.AbsoluteFilePath, tableName, dataIdIdentifier, conditionalStatement).ToList();
        }

        /// <summary>
        /// Takes the first data item of the given type in the solution file and builds
        /// "prj.&lt;uid&gt;" from it. The DocumentProperty record whose Source-based DataId matches
        /// supplies the property's Id and mapped name. The item's Field elements at the given XPath
        /// become the fields.
        /// </summary>
        private MasterProperty CreateMasterPropertyFromDocumentProperty(string languageCode, string masterPropertyName, string masterPropertyFieldXPath)
        {
            // DocumentProperty is loaded here with Source as the DataId column, so DataId holds
            // values like "prj.u1" that can be compared with the formatted uid.
            CheckAndLoadDatabase(ref documentPropertyDatabase, DocumentPropertyDataItemId, string.Empty, DatabaseSourceField);
            var masterProperty = new MasterProperty();

            // First throws if the solution file has no data item of this type; solutionFile must
            // already have been read by the calling request.
            XElement dataItem = solutionFile.GetDataItemsOfType(masterPropertyName).First();
            string dataItemUid = dataItem.GetAttributeValueAsString("uid");
            string masterPropertyDataId = string.Format(DocumentPropertyDatabaseSourceFieldSyntax, dataItemUid);
            DatabaseRecord documentPropertyRecord = documentPropertyDatabase.FirstOrDefault(x => x.DataId == masterPropertyDataId);
            if (documentPropertyRecord == null)
            {
                return null;
            }

            masterProperty.Id = documentPropertyRecord.Fields.First(x => x.Name == DatabaseIDNameField).Value;
            string label = documentPropertyRecord.Fields.First(x => x.Name == DatabaseLabelField).Value;
            masterProperty.Name = CheckAndExecuteMapping(label, languageCode);
            // SourceId is always empty for these properties, since their fields come from the
            // solution file, not from a source database.
            masterProperty.SourceId = string.Empty;
            List<XElement> dataElements = dataItem.XPathSelectElements(masterPropertyFieldXPath).ToList();
            // With no Field elements, the property is returned without a FieldList, so that list
            // stays null.
            if (!dataElements.Any())
            {
                return masterProperty;
            }

            var fieldList = new FieldList();
            foreach (XElement dataElement in dataElements)
            {
                string name = dataElement.GetAttributeValueAsString(DatabaseLabelField);
                var field = new Field { Id = dataElement.GetAttributeValueAsString(DatabaseIDNameField), Name = CheckAndExecuteMapping(name, languageCode) };
                fieldList.Add(field);
            }

            masterProperty.FieldList = fieldList;
            return masterProperty;
        }

        /// <summary>
        /// Runs the DataTables query against the database file and renames the first table to
        /// Value. It returns the data set as XML with its root element removed or as indented JSON.
        /// The data set must have at least one table.
        /// </summary>
        private string GetDataPart(string databaseFilePath, WebMessageFormat responseFormat)
        {
            DataSet dataCollection = adoDataHelper.GetData((AbsoluteFilePath)databaseFilePath, DataTablesQueriesName, string.Empty);
            dataCollection.Tables[0].TableName = DataTableDefaultName;
            // Null text cells are replaced before serialization. Without this, DataSet.GetXml leaves
            // out null columns, so rows would have differing elements.
            dataCollection = ReplaceNullTextCellsWithEmptyStrings(dataCollection);

            if (responseFormat == WebMessageFormat.Xml)
            {
                // Removing the NewDataSet root leaves a sequence of Value elements, one per row,
                // which is not a single-rooted XML document.
                return dataCollection.GetXml().Replace(DatasetStartTagAfterConvertToXml, string.Empty).Replace(DatasetEndTagAfterConvertToXml, string.Empty);
            }
            else
            {
                // Json.NET writes a DataSet as an object keyed by table name, each table an array
                // of row objects, so the result has the shape {"Value":[{...}]}.
                return JsonConvert.SerializeObject(dataCollection, Formatting.Indented);
            }
        }

        /// <summary>
        /// Changes the cells of the given data set in place and returns the same instance.
        /// </summary>
        private DataSet ReplaceNullTextCellsWithEmptyStrings(DataSet dataCollection)
        {
            foreach (DataTable dataTable in dataCollection.Tables)
            {
                foreach (DataRow dataRow in dataTable.Rows)
                {
                    for (int index = 0; index < dataTable.Columns.Count; index++)
                    {
                        // Every DBNull cell in a text column becomes an empty string. Cells of
                        // other column types keep DBNull.
                        if (dataRow[index] == System.DBNull.Value && dataTable.Columns[index].DataType == typeof(string))
                        {
                            dataRow[index] = string.Empty;
                        }
                    }
                }
            }

            return dataCollection;
        }

        /// <summary>
        /// Scans the language records from the start and collects the LCID of each record whose UID
        /// equals the first record's UID. It stops after 4 matches or at the end. For example, UIDs
        /// [A,A,B,A,A] take the LCIDs at indexes 0, 1, 3 and 4. An empty list yields no codes.
        /// Duplicate LCIDs are removed afterwards, so fewer than 4 may be returned.
        /// </summary>
        private List<string> CreatePopularLanguageCodeList()
        {
            var localeList = new List<string>();
            int index = 0;
            while (localeList.Count < 4 && index < languageDatabase.Count)
            {
                if (languageDatabase[index].Fields.First(x => x.Name == DatabaseUIDField).Value.Equals(languageDatabase[0].Fields.First(x => x.Name == DatabaseUIDField).Value))
                {
                    localeList.Add(languageDatabase[index].Fields.First(x => x.Name == "LCID").Value);
                }

                index++;
            }

            return localeList.Distinct().ToList();
        }

        /// <summary>
        /// Creates the shared cache dictionary if needed. For each language code it runs the full
        /// GetTemplatesList, reloading the solution each time, and stores the resulting structure
        /// under that code. Dictionary.Add throws on a key already present; the codes are distinct
        /// and ClearTemplateListCache empties the cache first.
        /// </summary>
        private void AddPopularValuesToCache(List<string> languageCodes, string solutionId, string projectId)
        {
            TemporaryDataHolder.TemplateListGetResult = TemporaryDataHolder.TemplateListGetResult ?? new Dictionary<string, CachedItem>();

            foreach (string languageCode in languageCodes)
            {
                var getTemplatesListRequest = new GetTemplatesListRequest { LanguageCode = languageCode, SolutionId = solutionId, ProjectId = projectId };
                TemplatesListReponse templateListResult = GetTemplatesList(getTemplatesListRequest);
                TemporaryDataHolder.TemplateListGetResult.Add(languageCode, new CachedItem(templateListResult.Structure));
            }
        }
    }
}
