/*
 * Shows the template chooser dialog and returns its result. It first loads the runtime solution
 * into the shared container, then filters the chooser roots and sorts the quick-access lists.
 * Template display names are collected on a background task into a static concurrent dictionary.
 * Folder translations are read from oaw.ini files after the thread culture is switched to the
 * user's front-end language. Event handlers between the chooser presenter and the branded dialog
 * are attached for one showing and detached once it returns. Folder scans look for *.owt and *.ows
 * files and treat folders that throw UnauthorizedAccessException as unusable.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Appccelerate.IO;
using Appccelerate.IO.Access;
using Melrotra.Dcml.Solutions.Loading;
using Melrotra.Dcml.TemplateChooser.Branding;
using Melrotra.Dcml.Templates;
using Melrotra.Dcml.Translations;
using Melrotra.Documents.Languages;
using Melrotra.IO;
using Melrotra.IO.PathResolving;
using Melrotra.IO.PathResolving.Resolving;
using Melrotra.Languages;
using Melrotra.RuntimeSolutionLoading;
using Melrotra.Solutions;
using Melrotra.Solutions.Loading;
using Melrotra.Solutions.SolutionParts.DataItems.ChooserRoots;
using Melrotra.Solutions.SolutionParts.DataItems.Databases.MasterProperties.SourceDefinitions;
using Melrotra.Solutions.SolutionParts.QuickAccess;
using Melrotra.Translations;
using Melrotra.UserProperties;
using Melrotra.UserProperties.Configuration;
using Melrotra.UserProperties.Loading;

namespace Melrotra.Dcml.TemplateChooser
{
    public class TemplateChooser : ITemplateChooser, ITemplateChooserWithPreselection
    {
        /// <summary>
        /// Used both as the branded dialog's id and as the second argument when translating the
        /// window title.
        /// </summary>
        public const string TemplateChooserDialogId = "MelrotraTemplateChooser";
        private readonly IBrandedDialogView brandedDialogView;
        private readonly IBrandedDialogPresenter brandedDialogPresenter;
        private readonly ITemplateChooserDialogView templateChooserDialogView;
        private readonly ITemplateChooserDialogPresenter templateChooserDialogPresenter;
        private readonly IEnvironment environment;
        private readonly IEnvironmentFolder environmentFolder;
        private readonly IMasterPropertySourceDefinitionLoader masterPropertySourceDefinitionLoader;
        private readonly ISolutionLoaderFactory solutionLoaderFactory;
        private readonly IViewTranslator viewTranslator;
        /// <summary>
        /// Filled by LoadSolution. Every later step of ShowTemplateChooser reads chooser roots,
        /// quick access, default language and solution id from here, so it must be loaded first.
        /// </summary>
        private readonly DelayedSolutionContainer solutionContainer;
        private readonly RuntimeSolutionLocator runtimeSolutionLocator;
        private readonly IMelrotraConfigurationFilePathRegistryReader melrotraConfigurationFilePathRegistryReader;
        private readonly IPathResolverFactory pathResolverFactory;
        private readonly IUserPropertiesLoaderFactory userPropertiesLoaderFactory;
        private readonly ILanguageContextHost languageContextHost;
        private readonly CurrentThreadCultureChanger currentThreadCultureChanger;
        private readonly ITemplateReader templateReader;
        private readonly IFileSystem fileSystem;
        private readonly ITranslatorModifier translatorModifier;
        /// <summary>
        /// Static and shared by every instance. It is used as the presenter's file filter, by the
        /// background display-name scan and by CheckValidFolder.
        /// </summary>
        private static string[] extensionFilter = new string[] { "*.owt", "*.ows" };

        public TemplateChooser(
            IBrandedDialogView brandedDialogView,
            IBrandedDialogPresenter brandedDialogPresenter,
            ITemplateChooserDialogView templateChooserDialogView,
            ITemplateChooserDialogPresenter templateChooserDialogPresenter,
            IEnvironment environment,
            IEnvironmentFolder environmentFolder,
            IMasterPropertySourceDefinitionLoader masterPropertySourceDefinitionLoader,
            ISolutionLoaderFactory solutionLoaderFactory,
            IViewTranslator viewTranslator,
            DelayedSolutionContainer solutionContainer,
            RuntimeSolutionLocator runtimeSolutionLocator,
            IMelrotraConfigurationFilePathRegistryReader melrotraConfigurationFilePathRegistryReader,
            IPathResolverFactory pathResolverFactory,
            IUserPropertiesLoaderFactory userPropertiesLoaderFactory,
            ILanguageContextHost languageContextHost,
            CurrentThreadCultureChanger currentThreadCultureChanger,
            ITemplateReader templateReader,
            IFileSystem fileSystem,
            ITranslatorModifier translatorModifier)
        {
            // Dependencies are stored as given, without null checks.
            this.brandedDialogView = brandedDialogView;
            this.brandedDialogPresenter = brandedDialogPresenter;
            this.templateChooserDialogView = templateChooserDialogView;
            this.templateChooserDialogPresenter = templateChooserDialogPresenter;
            this.environment = environment;
            this.environmentFolder = environmentFolder;
            this.masterPropertySourceDefinitionLoader = masterPropertySourceDefinitionLoader;
            this.solutionLoaderFactory = solutionLoaderFactory;
            this.viewTranslator = viewTranslator;
            this.solutionContainer = solutionContainer;
            this.runtimeSolutionLocator = runtimeSolutionLocator;
            this.melrotraConfigurationFilePathRegistryReader = melrotraConfigurationFilePathRegistryReader;
            this.pathResolverFactory = pathResolverFactory;
            this.userPropertiesLoaderFactory = userPropertiesLoaderFactory;
            this.languageContextHost = languageContextHost;
            this.currentThreadCultureChanger = currentThreadCultureChanger;
            this.templateReader = templateReader;
            this.fileSystem = fileSystem;
            this.translatorModifier = translatorModifier;
        }

        /// <summary>
        /// Win32 call that reads one value from an ini file into the buffer. It returns the number
        /// of characters copied, which AddTranslationEntry uses to trim the buffer.
        /// </summary>
        [DllImport("kernel32", EntryPoint = "GetPrivateProfileString")]
        private static extern int GetPrivateProfileString(
            string section,
            string key,
            string defaultString,
            StringBuilder returnedString,
            int size,
            string filePath);

        public string ShowTemplateChooser()
        {
            // Delegates with an empty preselection.
            return this.ShowTemplateChooser(Enumerable.Empty<AbsoluteFilePath>());
        }

        public string ShowTemplateChooser(IEnumerable<AbsoluteFilePath> preselectedTemplateFiles)
        {
            // The child view must be attached before any presenter is initialized and the dialog
            // is shown.
            this.brandedDialogView.SetDialogId(TemplateChooserDialogId);
            this.brandedDialogView.InitializeChildView(this.templateChooserDialogView);

            this.LoadSolution();

            // The filter is lazy. It is re-evaluated each time the sequence is enumerated: by the
            // background task, by LoadFolderNameTranslations and by the presenter.
            var chooserRoots = this.GetChooserRoots(this.solutionContainer.ChooserRootDataItems.ChooserRoots);

            var quickAccess = this.SortQuickAccessLists(this.solutionContainer.QuickAccess);

            // Fire-and-forget: the scan runs alongside the rest of this method and the dialog
            // itself, which is why its target is a ConcurrentDictionary.
            Task.Run(() =>
            {
                this.LoadTemplateDisplayNames(chooserRoots);
            });

            // Falls back to the solution's default language when user properties cannot be loaded.
            var frontendLanguage = this.LoadFrontendLanguage(this.solutionContainer.DefaultLanguage.Value);
            this.SetLanguageContextAndCurrentThreadCulture(frontendLanguage);
            // Must follow the culture change, because AddTranslationEntry builds its ini key and
            // Language from the current thread culture.
            this.LoadFolderNameTranslations(chooserRoots);

            // This handler and the other event subscriptions below are removed again after the
            // dialog closes so repeated calls do not stack subscriptions.
            this.templateChooserDialogPresenter.RaiseControlHasChosenItemsChanged += this.brandedDialogPresenter.HandleDialogCanAcceptChanged;

            this.templateChooserDialogPresenter.Initialize(
                chooserRoots,
                quickAccess,
                this.solutionContainer.SolutionIdentification.Id,
                this.viewTranslator.Translate("Form.Caption.TemplateChooser.Title", "Title", "Title"),
                this.viewTranslator.Translate("Form.Caption.TemplateChooser.Text", "Text", "Text"),
                this.viewTranslator.Translate("Form.Caption.TemplateChooser.AddQuickAccess", string.Empty, "Add to Quick Access"),
                this.viewTranslator.Translate("Form.Caption.TemplateChooser.RemoveQuickAccess", string.Empty, "Remove from Quick Access"),
                this.viewTranslator.Translate("Form.Caption.AddToFavorites", string.Empty, "Add to Favorites"),
                this.viewTranslator.Translate("Form.Caption.DeleteFavorite", string.Empty, "Remove from Favorites"),
                extensionFilter);

            this.brandedDialogPresenter.Initialize(
                this.templateChooserDialogPresenter,
                this.solutionContainer.SolutionIdentification.Id,
                this.viewTranslator.Translate("Form.Caption.Window.MelrotraTemplateChooser", TemplateChooserDialogId, "melrotra Template Chooser"),
                this.viewTranslator.Translate("Form.Caption.OK", "OK", "OK"),
                this.viewTranslator.Translate("Form.Caption.Cancel", "Cancel", "Cancel"));

            this.brandedDialogView.OkButtonClicked += this.templateChooserDialogPresenter.HandleChooseTemplate;
            this.brandedDialogView.CancelButtonClicked += this.templateChooserDialogPresenter.HandleCancelForm;
            this.templateChooserDialogPresenter.RaiseUpdateDialogResult += this.brandedDialogPresenter.UpdateDialogResult;
            this.templateChooserDialogView.HandleTemplateChooserTargetTreeViewItemDoubleClicked += this.brandedDialogView.RaiseOkButtonClick;
            this.brandedDialogPresenter.Show();
            this.brandedDialogView.ShowAsDialog();
            // Save runs after the dialog closes and before the handlers are detached; the result
            // is then read from the branded presenter.
            this.brandedDialogPresenter.Save();
            this.templateChooserDialogPresenter.RaiseControlHasChosenItemsChanged -= this.brandedDialogPresenter.HandleDialogCanAcceptChanged;
            this.brandedDialogView.OkButtonClicked -= this.templateChooserDialogPresenter.HandleChooseTemplate;
            this.brandedDialogView.CancelButtonClicked -= this.templateChooserDialogPresenter.HandleCancelForm;
            this.templateChooserDialogPresenter.RaiseUpdateDialogResult -= this.brandedDialogPresenter.UpdateDialogResult;
            this.templateChooserDialogView.HandleTemplateChooserTargetTreeViewItemDoubleClicked -= this.brandedDialogView.RaiseOkButtonClick;
            return this.brandedDialogPresenter.DialogResult;
        }

        private void LoadSolution()
        {
            // Locates the runtime solution; the loader then writes its content into
            // solutionContainer rather than returning it.
            var runtimeSolutionResult = this.runtimeSolutionLocator.Locate(false);
            this.solutionLoaderFactory
                .Create(this.masterPropertySourceDefinitionLoader, this.environmentFolder, this.environment)
                .Load(runtimeSolutionResult.SolutionFilePath, runtimeSolutionResult.Location, this.solutionContainer);
        }

        private IQuickAccess SortQuickAccessLists(IQuickAccess quickAccess)
        {
            // Always returns a new object. A null input yields an empty QuickAccess, and any null
            // list stays at its default value.
            var quickAccessList = new QuickAccess();
            if (quickAccess is not null)
            {
                quickAccessList.AbsoluteFilePath = quickAccess.AbsoluteFilePath;
                if (quickAccess.FolderPaths is not null)
                {
                    // Folder paths are ordered by their last path segment only. For example,
                    // C:\x\Beta sorts after D:\y\Alpha regardless of the drive or parent.
                    quickAccessList.FolderPaths = quickAccess.FolderPaths.OrderBy(x => Path.GetFileName(x.Value)).ToList();
                }

                if (quickAccess.FavoriteTemplatePaths is not null)
                {
                    // Favorites are ordered by the full path string.
                    quickAccessList.FavoriteTemplatePaths = quickAccess.FavoriteTemplatePaths.OrderBy(x => x.Value).ToList();
                }
            }

            return quickAccessList;
        }

        private IEnumerable<ChooserRootDataItem> GetChooserRoots(IEnumerable<ChooserRootDataItem> chooserRoots)
        {
            // A root is kept only when both flags are true.
            return chooserRoots.Where(x => x.ShowInTemplateChooserWord && x.ShowInTemplateChooserTrayMenu);
        }

        private void LoadTemplateDisplayNames(IEnumerable<ChooserRootDataItem> chooserRoots)
        {
            // The dictionary is static, so it survives between calls. Paths already present are
            // not read again on later showings.
            if (ReferenceHolder.DisplayNameList is null)
            {
                ReferenceHolder.DisplayNameList = new ConcurrentDictionary<string, string>();
            }

            foreach (var chooserRoot in chooserRoots)
            {
                // Roots that are missing or not listable are skipped silently.
                if (this.fileSystem.DirectoryExists(chooserRoot.AbsoluteFolderPath) && this.CheckFolderPermission(chooserRoot.AbsoluteFolderPath))
                {
                    foreach (var ext in extensionFilter)
                    {
                        this.fileSystem.GetSubdirectoriesOf(chooserRoot.AbsoluteFolderPath);
                        foreach (var foundfile in this.fileSystem.GetFilesOfRecursive(chooserRoot.AbsoluteFolderPath, ext))
                        {
                            var value = foundfile.Value;
                            // The key is the full file path. If another thread adds the same path
                            // between this check and TryAdd, TryAdd returns false and that result
                            // is discarded.
                            if (!ReferenceHolder.DisplayNameList.ContainsKey(value))
                            {
                                var displayName = this.templateReader.GetTemplateDisplayName(value, "");
                                _ = ReferenceHolder.DisplayNameList.TryAdd(value, displayName);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Covers only the roots' first and second levels of subdirectories: each listed child gets
        /// an entry, and AddTranslations adds that child's own listed children. The root itself and
        /// any deeper folders get none.
        /// </summary>
        private void LoadFolderNameTranslations(IEnumerable<ChooserRootDataItem> chooserRoots)
        {
            foreach (var chooserRoot in chooserRoots)
            {
                if (this.fileSystem.DirectoryExists(chooserRoot.AbsoluteFolderPath) && this.CheckFolderPermission(chooserRoot.AbsoluteFolderPath))
                {
                    // GetSubdirectories yields only listable folders that contain at least one
                    // template somewhere beneath them.
                    foreach (var dir in this.GetSubdirectories(chooserRoot.AbsoluteFolderPath.Value))
                    {
                        this.AddTranslations(dir);
                    }
                }
            }
        }

        private void AddTranslations(string directory)
        {
            if (this.fileSystem.DirectoryExists(directory) && this.CheckFolderPermission(directory))
            {
                // The directory itself is checked for existence and permission here, while its
                // children were already filtered by GetSubdirectories.
                this.AddTranslationEntry(directory);
            }

            foreach (var dir in this.GetSubdirectories(directory))
            {
                this.AddTranslationEntry(dir);
            }
        }

        private void AddTranslationEntry(string directory)
        {
            // Any exception, whether from listing, the ini read or the translator, is swallowed,
            // so that folder simply gets no translation.
            try
            {
                var foundFiles = this.fileSystem.GetFilesOf(directory, "oaw.ini");
                if (foundFiles.Any())
                {
                    // The buffer and size limit both hold 255 characters, so longer values come
                    // back cut to what fits.
                    var result = new StringBuilder(255);
                    // The section is "Folder" and the key is built from the culture's LCID. For
                    // example, an LCID of 1031 gives "Translation.1031". A missing key returns the
                    // empty default with a count of 0.
                    var charCount = GetPrivateProfileString("Folder", "Translation." + Thread.CurrentThread.CurrentCulture.LCID.ToString(), string.Empty, result, 255, foundFiles.First().Value);
                    var txt = result.ToString().Substring(0, charCount);
                    // Converts the text back to bytes with Encoding.Default and decodes those
                    // bytes as UTF-8. This reinterprets the characters the API returned as UTF-8
                    // byte values.
                    var rawDataBytes = Encoding.Default.GetBytes(txt);
                    var convertedText = Encoding.UTF8.GetString(rawDataBytes);
                    var language = new Language(Thread.CurrentThread.CurrentCulture.Name);
                    // The translation is keyed by the directory path together with the current
                    // culture's language.
                    this.translatorModifier.Add(directory, language, convertedText);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Lazy iterator: the listing happens on first enumeration. Each subdirectory is then
        /// tested with two more file-system scans before it is yielded.
        /// </summary>
        private IEnumerable<string> GetSubdirectories(string folderPath)
        {
            var subdirectories = this.fileSystem.GetSubdirectoriesOf(folderPath);
            foreach (var subdir in subdirectories)
            {
                if (this.CheckFolderPermission(subdir) && this.CheckValidFolder(subdir))
                {
                    yield return subdir;
                }
            }
        }

        private Language LoadFrontendLanguage(Language defaultLanguage)
        {
            var userProperties = this.LoadUserProperties();

            // Loaded is false when the user properties could not be read, so Value is not used in
            // that case.
            if (!userProperties.Loaded)
            {
                return defaultLanguage;
            }

            return userProperties.Value.FrontEndLanguage;
        }

        private LoadResult<IUserProperties> LoadUserProperties()
        {
            // Builds a new path resolver with fresh CustomShortcuts on every call.
            var pathResolver = this.pathResolverFactory.Create(this.environmentFolder, new CustomShortcuts());
            return this.userPropertiesLoaderFactory.Create(pathResolver, this.melrotraConfigurationFilePathRegistryReader).Load();
        }

        private void SetLanguageContextAndCurrentThreadCulture(Language documentLanguage)
        {
            // The language context and the thread culture both receive the same language, so
            // lookups through either agree.
            this.languageContextHost.PushLanguage(documentLanguage);
            this.currentThreadCultureChanger.ChangeCulture(documentLanguage);
        }

        /// <summary>
        /// Listing the subdirectories is the test. Only UnauthorizedAccessException maps to false;
        /// missing folders and other I/O errors propagate to the caller.
        /// </summary>
        private bool CheckFolderPermission(string folderPath)
        {
            try
            {
                this.fileSystem.GetSubdirectoriesOf(folderPath);
                return true;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
        }

        private bool CheckValidFolder(string folderPath)
        {
            try
            {
                /* Check any directory whether it is empty or has empty body by ext filter of template */
                return extensionFilter.Any(entry =>
                {
                    return this.fileSystem.GetFilesOfRecursive(folderPath, entry).Any();
                });
            }
            catch (UnauthorizedAccessException)
            {
                // A denied subfolder anywhere in the recursive search makes the whole folder count
                // as invalid.
                return false;
            }
        }
    }
}
