/*
 * Open checks that the file exists, loads the solution and builds a template loader with the
 * solution's own shortcuts. It then walks each chooser root, first its master templates and then
 * its smart templates. Warnings and failed paths are collected on the way, and master names that
 * occur more than once are flagged. Only at the end are the results put into the static
 * ReferenceHolder lists and the host models, and everything gathered is shown as one message.
 * Filter entries raise Changed into Filter, and the isFiltering flag keeps the events that Filter
 * itself causes from re-entering it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Appccelerate.IO;
using Appccelerate.IO.Access;
using Melrotra.Compression;
using Melrotra.Dcml;
using Melrotra.Documents;
using Melrotra.Documents.Templates;
using Melrotra.Documents.Templates.Loading;
using Melrotra.IO.PathResolving;
using Melrotra.IO.PathResolving.Resolving;
using Melrotra.Logging;
using Melrotra.Solutions.Loading;
using Melrotra.Solutions.SolutionParts.DataItems.ChooserRoots;
using Melrotra.Solutions.SolutionParts.DataItems.Databases.MasterProperties.SourceDefinitions;
using Melrotra.Solutions.SolutionParts.DataItems.Shortcuts;
using Melrotra.SmartTemplateUpdater.MasterTemplates;
using Melrotra.SmartTemplateUpdater.Messages;
using Melrotra.SmartTemplateUpdater.SmartTemplateFilter;
using Melrotra.SmartTemplateUpdater.SmartTemplateInfo;
using Melrotra.SmartTemplateUpdater.SmartTemplates;

namespace Melrotra.SmartTemplateUpdater.OpenSolution
{
    /// <summary>
    /// Opens a solution and loads the master (.owt) and smart (.ows) templates of its chooser roots
    /// into ReferenceHolder and the host models. Checking a master template lists its smart
    /// templates, selecting a smart template shows it, and the state filter marks the templates
    /// that match it.
    /// </summary>
    public class OpenSolutionHostModel
    {
        private const string MasterTemplateExtension = ".owt";
        private const string SmartTemplateExtension = ".ows";
        /// <summary>
        /// The entry inside each .owt archive that holds the Word document; IsInOldWordFormat
        /// checks its first bytes.
        /// </summary>
        private const string MasterTemplateDocumentFile = "Templ.dot";

        /// <summary>
        /// A smart template names its master template by file name, e.g. MasterTemplate="Letter.owt"
        /// on the root of its Props.xml.
        /// </summary>
        private const string MasterTemplateAttribute = "MasterTemplate";

        /// <summary>
        /// Label of the first filter entry, which is the parent of one entry per UpdateState name.
        /// </summary>
        private const string SelectAll = "Select All";

        /// <summary>
        /// An old Word file (.dot) is an OLE compound file; docx based ones are zip packages.
        /// </summary>
        private static readonly byte[] OldWordFileSignature = { 0xD0, 0xCF, 0x11, 0xE0 };

        private readonly ISolutionLoaderFactory solutionLoaderFactory;
        private readonly IMasterPropertySourceDefinitionLoader masterPropertySourceDefinitionLoader;
        private readonly IEnvironmentFolder environmentFolder;
        private readonly IEnvironment environment;
        private readonly IPathResolverFactory pathResolverFactory;
        private readonly ITemplateLoaderFactory templateLoaderFactory;
        private readonly TemplateLocator templateLocator;
        private readonly ZipFileExtractor zipFileExtractor;
        private readonly ILogger logger;
        private readonly MessagesHostModel messagesHostModel;
        private readonly MasterTemplatesHostModel masterTemplatesHostModel;
        private readonly SmartTemplatesHostModel smartTemplatesHostModel;
        private readonly SmartTemplateFilterHostModel smartTemplateFilterHostModel;
        private readonly SmartTemplateInfoHostModel smartTemplateInfoHostModel;
        /// <summary>
        /// Set while Filter runs, so the Changed events raised by VerifyCheckState return at once
        /// instead of filtering again.
        /// </summary>
        private bool isFiltering;

        public OpenSolutionHostModel(
            ISolutionLoaderFactory solutionLoaderFactory,
            IMasterPropertySourceDefinitionLoader masterPropertySourceDefinitionLoader,
            IEnvironmentFolder environmentFolder,
            IEnvironment environment,
            IPathResolverFactory pathResolverFactory,
            ITemplateLoaderFactory templateLoaderFactory,
            TemplateLocator templateLocator,
            ZipFileExtractor zipFileExtractor,
            ILogger logger,
            MessagesHostModel messagesHostModel,
            MasterTemplatesHostModel masterTemplatesHostModel,
            SmartTemplatesHostModel smartTemplatesHostModel,
            SmartTemplateFilterHostModel smartTemplateFilterHostModel,
            SmartTemplateInfoHostModel smartTemplateInfoHostModel)
        {
            this.solutionLoaderFactory = solutionLoaderFactory;
            this.masterPropertySourceDefinitionLoader = masterPropertySourceDefinitionLoader;
            this.environmentFolder = environmentFolder;
            this.environment = environment;
            this.pathResolverFactory = pathResolverFactory;
            this.templateLoaderFactory = templateLoaderFactory;
            this.templateLocator = templateLocator;
            this.zipFileExtractor = zipFileExtractor;
            this.logger = logger;
            this.messagesHostModel = messagesHostModel;
            this.masterTemplatesHostModel = masterTemplatesHostModel;
            this.smartTemplatesHostModel = smartTemplatesHostModel;
            this.smartTemplateFilterHostModel = smartTemplateFilterHostModel;
            this.smartTemplateInfoHostModel = smartTemplateInfoHostModel;

            // A template whose state changed matches the filter entry of its new state.
            this.smartTemplatesHostModel.StateChanged += (sender, args) =>
                args.Value.IsFilterMatched = this.smartTemplateFilterHostModel.SmartTemplateFilterList.Single(x => x.Data == args.Value.State.ToString()).IsChecked;
        }

        /// <summary>
        /// The log file that AppBootstrapper sets up, named in the messages.
        /// </summary>
        public static string LogFilePath => Assembly.GetEntryAssembly()?.Location + ".log";

        /// <summary>
        /// Every failure before the templates are scanned only sets a message and returns, so the
        /// host models keep what the previous Open showed.
        /// </summary>
        public virtual void Open(string solutionFilePath)
        {
            if (!File.Exists(solutionFilePath))
            {
                messagesHostModel.SetMessage(MessagesResource.FILE_NOT_EXIST.Replace("%FILE%", solutionFilePath));
                return;
            }

            var solution = new DocumentsSolutionContainer();
            try
            {
                // The file is loaded as the Primary location. On failure, the exception goes to
                // the log and the user sees only a message naming the file.
                solutionLoaderFactory.Create(masterPropertySourceDefinitionLoader, environmentFolder, environment)
                                     .Load((AbsoluteFilePath)solutionFilePath, SolutionLocations.Primary, solution);
            }
            catch (Exception exception)
            {
                logger.Error(exception, "Solution {0} cannot be loaded.", solutionFilePath);
                messagesHostModel.SetMessage(MessagesResource.LOAD_SOLUTION_ERROR_MESSAGE.Replace("%FILE%", solutionFilePath));
                return;
            }

            // Template paths are resolved with the shortcuts the solution defines, and statements
            // are created with StatementMetadata.Ignored.
            var templateLoader = templateLoaderFactory.Create(pathResolverFactory.Create(environmentFolder, solution.ShortcutDataItems.ToCustomShortcuts()), StatementMetadata.Ignored);
            // These lists are filled across all chooser roots and published only after the scan,
            // so views never show a partly scanned solution.
            var messages = new List<string>();
            var failedFiles = new List<string>();
            var masterTemplates = new List<MasterTemplateModel>();
            var masterTemplateContents = new List<MasterTemplateContent>();
            var smartTemplates = new List<SmartTemplateModel>();

            foreach (var chooserRoot in solution.ChooserRootDataItems.ChooserRoots)
            {
                foreach (var path in Find(MasterTemplateExtension, chooserRoot))
                {
                    try
                    {
                        // The model is built before the format check so a warning can be attached
                        // to it. An old-format master is listed, but its content is not added to
                        // masterTemplateContents.
                        var masterTemplate = new MasterTemplateModel(Path.GetFileName(path), path, new FileInfo(path).GetFileSize());
                        if (IsInOldWordFormat(zipFileExtractor.ExtractFile(path, MasterTemplateDocumentFile)))
                        {
                            Warn(new[] { masterTemplate }, MessagesResource.MASTER_TEMPLATE_IN_DOT_FORMAT_WARNING.Replace("%FILE%", path), messages);
                        }
                        else
                        {
                            masterTemplateContents.Add((MasterTemplateContent)templateLoader.LoadTemplate(path));
                        }

                        // This runs only when extraction and loading did not throw. A master that
                        // fails is left out of the list and reported as failed instead.
                        masterTemplates.Add(masterTemplate);
                    }
                    catch (Exception exception)
                    {
                        ReportLoadError(exception, path, failedFiles);
                    }
                }

                foreach (var path in Find(SmartTemplateExtension, chooserRoot))
                {
                    try
                    {
                        // A file that loads as some other content type fails this cast; the catch
                        // below reports it as failed.
                        var smartTemplate = (SmartTemplateContent)templateLoader.LoadTemplate(path);
                        // MasterTemplateName is empty when the Props root has no MasterTemplate
                        // attribute. Every template starts as matching the filter, since every
                        // filter entry starts checked.
                        smartTemplates.Add(new SmartTemplateModel
                        {
                            Name = smartTemplate.Name,
                            MasterTemplateName = (string)smartTemplate.Props.Root.Attribute(MasterTemplateAttribute) ?? string.Empty,
                            FilePath = path,
                            FileSize = new FileInfo(path).GetFileSize(),
                            ChooserRootLabel = chooserRoot.Label,
                            ModifiedDate = File.GetLastWriteTime(path),
                            IsFilterMatched = true
                        });
                    }
                    catch (Exception exception)
                    {
                        ReportLoadError(exception, path, failedFiles);
                    }
                }
            }

            // A smart template names its master by file name, so masters of the same name cannot be told apart.
            foreach (var sameNamed in masterTemplates.GroupBy(x => x.Name, StringComparer.OrdinalIgnoreCase).Where(x => x.Count() > 1))
            {
                // For example, Letter.owt in two chooser roots puts both models into one group;
                // both are disabled with a single warning listing both paths. The comparison
                // ignores case, so letter.owt and LETTER.OWT also collide.
                Warn(sameNamed, MessagesResource.MASTER_TEMPLATE_DUPLICATED_WARNING.Replace("%FILES%", string.Join(", ", sameNamed.Select(x => x.FilePath))), messages);
            }

            if (failedFiles.Any())
            {
                // The failure summary comes after the warnings: first a line naming the log file,
                // then a heading and one line per failed path.
                messages.Add(MessagesResource.LOADING_WITH_ERROR.Replace("%LOG_FILE%", LogFilePath));
                messages.Add(MessagesResource.LOADING_ERROR_FILE_LIST_MESSAGE);
                messages.AddRange(failedFiles);
            }

            // Static lists shared with other parts of the application; each successful Open
            // replaces them.
            ReferenceHolder.MasterTemplateContentList = masterTemplateContents;
            ReferenceHolder.SmartTemplateList = smartTemplates;
            // Changing a smart template asks the info host model to show it. Changing a master
            // runs ShowSmartTemplates, which adds or removes that master's smart templates.
            smartTemplates.ForEach(x => x.Changed += (sender, args) => smartTemplateInfoHostModel.Get((SmartTemplateModel)sender));
            masterTemplates.ForEach(x => x.Changed += ShowSmartTemplates);

            // The previous solution's smart templates are cleared; new ones appear only when a
            // master supplies them through ShowSmartTemplates.
            smartTemplatesHostModel.RemoveAll();
            masterTemplatesHostModel.Load(MasterTemplateModel.CreateMasterTemplateList(solution.SolutionIdentification.Id, masterTemplates));
            smartTemplateFilterHostModel.Load(CreateFilters());
            smartTemplatesHostModel.ChangeIsUpdateableProperty(true);
            // The messages are joined one per line. The result is an empty string when nothing was
            // warned about and nothing failed.
            messagesHostModel.SetMessage(string.Join(Environment.NewLine, messages));
        }

        private IEnumerable<string> Find(string extension, ChooserRootDataItem chooserRoot)
        {
            // Searches a single chooser root for a single extension and returns plain path
            // strings.
            return templateLocator.FindByExtensionList(new[] { extension }, new[] { chooserRoot.AbsoluteFolderPath }).Select(x => (string)x.AbsoluteFilePath);
        }

        private static bool IsInOldWordFormat(byte[] document)
        {
            // Only the leading bytes are compared. A null document, or one shorter than the
            // signature, does not count as old format.
            return document != null && document.Take(OldWordFileSignature.Length).SequenceEqual(OldWordFileSignature);
        }

        /// <summary>
        /// A warned master template is shown disabled, so it cannot be checked for updating.
        /// </summary>
        private static void Warn(IEnumerable<MasterTemplateModel> masterTemplates, string message, ICollection<string> messages)
        {
            foreach (var masterTemplate in masterTemplates)
            {
                masterTemplate.IsEnabled = false;
                masterTemplate.IsWarned = true;
                masterTemplate.WarningContent = message;
            }

            // One message is added per call, however many masters share it.
            messages.Add(message);
        }

        private void ReportLoadError(Exception exception, string path, ICollection<string> failedFiles)
        {
            // The log gets the full exception; the user only sees the path, in the failed-file
            // list.
            logger.Error(exception, "Template {0} cannot be loaded.", path);
            failedFiles.Add(path);
        }

        private void ShowSmartTemplates(object sender, EventArgs args)
        {
            var masterTemplate = (MasterTemplateModel)sender;
            // A master with no SmartTemplates has its smart templates removed from the list by its
            // name; otherwise its smart templates are added.
            if (masterTemplate.SmartTemplates == null)
            {
                smartTemplatesHostModel.Remove(masterTemplate.Name);
            }
            else
            {
                smartTemplatesHostModel.Add(masterTemplate.SmartTemplates);
            }
        }

        private List<SmartTemplateFilterModel> CreateFilters()
        {
            // The result is "Select All" followed by one entry per UpdateState name, all checked,
            // with only "Select All" marked as parent. The constructor's Single lookup depends on
            // each state name appearing exactly once here.
            var filters = new[] { SelectAll }.Concat(Enum.GetNames(typeof(UpdateState)))
                                             .Select(x => new SmartTemplateFilterModel { Data = x, IsParent = x == SelectAll, IsChecked = true })
                                             .ToList();
            // Every entry, the parent included, sends its changes to Filter.
            filters.ForEach(x => x.Changed += Filter);
            return filters;
        }

        /// <summary>
        /// Runs for the entry the user checked; the entries that VerifyCheckState sets on the way
        /// raise Changed too, and are left alone here.
        /// </summary>
        private void Filter(object sender, EventArgs args)
        {
            if (isFiltering)
            {
                return;
            }

            isFiltering = true;
            var filter = (SmartTemplateFilterModel)sender;
            // VerifyCheckState first brings the parent and child entries into line, then the smart
            // template list is filtered by the entry the user changed.
            smartTemplateFilterHostModel.VerifyCheckState(filter);
            smartTemplatesHostModel.Filter(filter);
            isFiltering = false;
        }
    }
}
