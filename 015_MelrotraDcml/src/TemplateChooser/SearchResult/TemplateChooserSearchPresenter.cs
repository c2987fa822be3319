/*
 * Runs template searches over a set of chooser root folders on an asynchronous worker and puts the
 * matches into the search view model as list items. PerformSearch starts the worker. If a search
 * is already running, it stores the new text and cancels the run, and DoCompleted then restarts
 * with that text. DoWork parses the text into filters, and GetFiles reports each matching template
 * through ReportProgress, which DoProgressChanged adds to SearchResults. Initialize must be called
 * before any search or expansion, because both read chooserRoots and itemsFilter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using Appccelerate.Events;
using Appccelerate.IO;
using Castle.Core.Internal;
using Melrotra.Core;
using Melrotra.Dcml.Templates;
using Melrotra.IO;
using Melrotra.Solutions.SolutionParts.DataItems.ChooserRoots;

namespace Melrotra.Dcml.TemplateChooser.SearchResult
{
    public partial class TemplateChooserSearchPresenter : ITemplateChooserSearchPresenter
    {
        /// <summary>
        /// Caption format for template items: display name, eight spaces, then the file name in
        /// parentheses. For example, "Letter" and "letter.dot" give "Letter        (letter.dot)".
        /// </summary>
        private static string searchFileInformationPattern = "{0}        ({1})";
        /// <summary>
        /// Joins a chooser root label directly to a relative folder path. The path part already
        /// starts with a separator, so no separator is added here.
        /// </summary>
        private static string searchFileInFolderPattern = "{0}{1}";
        public enum SearchStatus
        {
            SearchInProgress,
            SearchFinished
        }
        private readonly ITemplateChooserSearchViewModel templateChooserSearchViewModel;
        private readonly ITemplateChooserItemFactory templateChooserItemFactory;
        private readonly ISearchStringParser searchStringParser;
        private readonly IFileSystem fileSystem;
        private readonly ITemplateReader templateReader;
        private readonly IAsynchronousWorkerFactory asynchronousWorkerFactory;
        private readonly IAsyncWorker asynchronousWorker;
        /// <summary>
        /// Both set by Initialize. itemsFilter holds file name patterns such as wildcard masks, and
        /// is used for searching, for expanding folders and for deciding which folders count as
        /// non-empty.
        /// </summary>
        private IEnumerable<ChooserRootDataItem> chooserRoots;
        private string[] itemsFilter;
        /// <summary>
        /// Search text that arrived while the worker was busy. DoCompleted starts it once the
        /// cancelled run ends. CancelSearch sets it to null so that nothing restarts.
        /// </summary>
        private string pendingSearchString;
        public TemplateChooserSearchPresenter(ITemplateChooserSearchViewModel templateChooserSearchViewModel,
            ITemplateChooserItemFactory templateChooserItemFactory, ISearchStringParser searchStringParser,
            IFileSystem fileSystem, ITemplateReader templateReader,
            IAsynchronousWorkerFactory asynchronousWorkerFactory)
        {

            this.templateChooserSearchViewModel = templateChooserSearchViewModel;
            this.templateChooserItemFactory = templateChooserItemFactory;
            this.searchStringParser = searchStringParser;
            this.fileSystem = fileSystem;
            this.templateReader = templateReader;
            this.asynchronousWorkerFactory = asynchronousWorkerFactory;
            // The worker calls DoWork for the search itself, DoProgressChanged for each reported
            // item and DoCompleted at the end. Progress and cancellation must be enabled for
            // ReportProgress and CancelAsync to be accepted.
            asynchronousWorker = this.asynchronousWorkerFactory.CreateAsynchronousWorker(DoWork, DoProgressChanged, DoCompleted);
            asynchronousWorker.WorkerReportsProgress = true;
            asynchronousWorker.WorkerSupportsCancellation = true;
        }

        public event EventHandler HandleBeforeSearch;

        public event EventHandler<EventArgs<SearchStatus>> UpdateSearchStatus;

        public event EventHandler<EventArgs<ITemplateChooserItemViewModel>> HandleDisplayCommandButtons;

        public event EventHandler<EventArgs<bool>> HandleDisplayFunctionButtons;

        public void Initialize(IEnumerable<ChooserRootDataItem> chooserRoots, string[] itemsFilter)
        {
            this.chooserRoots = chooserRoots;
            this.itemsFilter = itemsFilter;
        }
        public void Show()
        {
        }

        public void Save()
        {
        }

        /// <summary>
        /// Every call empties the results and resets the command and function buttons, because any
        /// earlier selection is gone. An empty or null search string stops there: no status event
        /// is raised and no worker runs.
        /// </summary>
        public void PerformSearch(string searchString)
        {
            templateChooserSearchViewModel.SearchResults.Clear();
            if(HandleBeforeSearch != null)
            {
                HandleBeforeSearch.Invoke(this, EventArgs.Empty);
            }
            if(!string.IsNullOrEmpty(searchString))
            {
                RaiseUpdateSearchStatus(SearchStatus.SearchInProgress);
                // Only one run at a time. A busy worker is cancelled rather than restarted, and
                // the new text waits in pendingSearchString until DoCompleted picks it up.
                if(asynchronousWorker.IsBusy)
                {
                    pendingSearchString = searchString;
                    asynchronousWorker.CancelAsync();
                }
                else
                {
                    asynchronousWorker.RunWorkerAsync(searchString);
                }
            }
            if(HandleDisplayCommandButtons != null)
            {
                HandleDisplayCommandButtons.Invoke(this, new EventArgs<ITemplateChooserItemViewModel>(null));
            }
            if(HandleDisplayFunctionButtons != null)
            {
                HandleDisplayFunctionButtons.Invoke(this, new EventArgs<bool>(false));
            }
        }

        public void CancelSearch()
        {
            // Cleared first so that DoCompleted reports SearchFinished instead of starting a
            // queued search.
            pendingSearchString = null;
            asynchronousWorker.CancelAsync();
        }

        /// <summary>
        /// Replaces the placeholder child that folder items are created with by the folder's real
        /// subfolders and template files. File items are left untouched.
        /// </summary>
        public void HandleTreeViewItemExpanded(object sender, EventArgs<ITemplateChooserItemViewModel> e)
        {
            var templateChooserItemViewModel = e.Value;
            if(templateChooserItemViewModel.IsFolder)
            {
                var subItems = GetSubItems(templateChooserItemViewModel.Path);
                templateChooserItemViewModel.Children.Clear();
                subItems.ForEach(container => templateChooserItemViewModel.Children.Add(container));
            }
        }

        /// <summary>
        /// Runs on the worker. It never touches SearchResults directly: matches travel as
        /// ReportProgress user state to DoProgressChanged.
        /// </summary>
        private void DoWork(object sender, DoWorkEventArgs e)
        {
            var searchString = e.Argument.ToString();
            var templateItemFilters = searchStringParser.Parse(searchString);
            // If the parser yields no filters, no roots are scanned. DoCompleted still runs and
            // reports SearchFinished.
            if(!templateItemFilters.Any())
            {
                return;
            }
            foreach(var chooserRoot in chooserRoots)
            {
                // Checked before each root, and again inside GetFiles for each file, so a cancel
                // takes effect within one file check.
                if(asynchronousWorker.CancellationPending)
                {
                    return;
                }
                // Roots whose folder does not exist are skipped silently.
                if(fileSystem.DirectoryExists(chooserRoot.AbsoluteFolderPath))
                {
                    GetFiles(templateItemFilters, chooserRoot);
                }
            }
        }

        private void DoProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            var templateChooserItemViewModel = (ITemplateChooserItemViewModel)e.UserState;
            templateChooserSearchViewModel.SearchResults.Add(templateChooserItemViewModel);
        }

        /// <summary>
        /// Runs after every run, whether cancelled or finished. The results are cleared again
        /// before restarting, because the cancelled run may have reported items after PerformSearch
        /// cleared the list.
        /// </summary>
        private void DoCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if(pendingSearchString != null)
            {
                var nextSearchString = pendingSearchString;
                pendingSearchString = null;
                templateChooserSearchViewModel.SearchResults.Clear();
                asynchronousWorker.RunWorkerAsync(nextSearchString);
                return;
            }
            RaiseUpdateSearchStatus(SearchStatus.SearchFinished);
        }

        private void GetDirectories(IList<ITemplateItemFilter> templateItemFilters, string rootFolder)
        {
            var filteredSubDirectories = FindDirectories(rootFolder, "*");
            foreach(var subDirectory in filteredSubDirectories)
            {
                if(asynchronousWorker.CancellationPending)
                {
                    return;
                }
                var fitsCriteria = true;
                foreach(var templateItemFilter in templateItemFilters)
                {
                    fitsCriteria = fitsCriteria && templateItemFilter.DirectoryMeetsCriteria(subDirectory);
                }
                if(fitsCriteria)
                {
                    var chooserItemContainer = templateChooserItemFactory.CreateTemplateChooserItemViewModel();
                    chooserItemContainer.Caption = Path.GetFileName(subDirectory);
                    chooserItemContainer.Path = subDirectory;
                    chooserItemContainer.IsFolder = true;
                    chooserItemContainer.IsSearchResult = true;
                    chooserItemContainer.Children.Add(CreateTemporaryTemplate());

                    asynchronousWorker.ReportProgress(0, chooserItemContainer);
                }
            }
        }

        /// <summary>
        /// Builds a folder's children in display order: first the subfolders that pass
        /// GetSubdirectories, each with its own placeholder child so it can be expanded further,
        /// then the folder's own matching template files, sorted.
        /// </summary>
        private IList<ITemplateChooserItemViewModel> GetSubItems(string parentFolder)
        {
            var subItems = new List<ITemplateChooserItemViewModel>();
            var subDirectories = GetSubdirectories(parentFolder);
            foreach (var subDirectory in subDirectories)
            {
                var chooserItemContainer = templateChooserItemFactory.CreateTemplateChooserItemViewModel();
                chooserItemContainer.Caption = Path.GetFileName(subDirectory);
                chooserItemContainer.Path = subDirectory;
                chooserItemContainer.IsFolder = true;
                chooserItemContainer.IsSearchResult = true;
                chooserItemContainer.Children.Add(CreateTemporaryTemplate());
                subItems.Add(chooserItemContainer);
            }

            var subFiles = GetDirectoryTemplate(parentFolder, itemsFilter, SearchOption.TopDirectoryOnly);
            foreach (var subFile in subFiles)
            {
                var templateChooserItemViewModel = templateChooserItemFactory.CreateTemplateChooserItemViewModel();
                var fileDisplayName = GetTemplateDisplayName(subFile);
                // Falls back to the file name without extension when no display name is known or
                // the name is blank.
                var displayName = string.IsNullOrWhiteSpace(fileDisplayName) ? Path.GetFileNameWithoutExtension(subFile) : fileDisplayName;
                templateChooserItemViewModel.Caption =
                    string.Format(searchFileInformationPattern, displayName, Path.GetFileName(subFile));
                templateChooserItemViewModel.Path = subFile;
                templateChooserItemViewModel.IsFolder = false;
                templateChooserItemViewModel.IsFile = true;
                templateChooserItemViewModel.IsSearchResult = true;
                subItems.Add(templateChooserItemViewModel);
            }
            return subItems;
        }

        /// <summary>
        /// Collects the files under folder that match any of the patterns. The list is sorted once
        /// over all patterns, and a file matched by two patterns is added once for each of them.
        /// </summary>
        private IList<string> GetDirectoryTemplate(string folder, string[] searchPattern, SearchOption searchOption)
        {
            var subFiles = new List<string>();
            var illegalSearchStringCharacters = GetIllegalSearchStringCharacters();
            foreach(var pattern in searchPattern)
            {
                // Patterns containing a character that is invalid in file names are skipped
                // instead of being passed to Directory.GetFiles.
                if(illegalSearchStringCharacters.Any(illegalCharacter => pattern.Contains(illegalCharacter)))
                {
                    continue;
                }

                var searchItems = Directory.GetFiles(folder, pattern, searchOption);
                // Directory.GetFiles can return longer extensions for a three-letter extension
                // mask, so each name is checked again with IsLike. Hidden files are dropped.
                subFiles.AddRange(searchItems.Where(file => Path.GetFileName(file).IsLike(pattern) && !FileIsHidden(file)));
            }
            subFiles.Sort();
            return subFiles;
        }

        /// <summary>
        /// Placeholder child that gives a folder item something to expand.
        /// HandleTreeViewItemExpanded clears it before adding the real children.
        /// </summary>
        private ITemplateChooserItemViewModel CreateTemporaryTemplate()
        {
            var viewModel = templateChooserItemFactory.CreateTemplateChooserItemViewModel();
            viewModel.Caption = "TemporaryTemplate";
            return viewModel;
        }

        private List<char> GetIllegalSearchStringCharacters()
        {
            // The invalid file name characters minus '*' and '?', so wildcard masks stay usable as
            // patterns.
            var illegalChars = Path.GetInvalidFileNameChars().ToList<char>();
            illegalChars.Remove('*');
            illegalChars.Remove('?');

            return illegalChars;
        }

        private bool FileIsHidden(string file)
        {
            return (System.IO.File.GetAttributes(file) & FileAttributes.Hidden) == FileAttributes.Hidden;
        }

        /// <summary>
        /// Searches the whole tree under one root. A file becomes a result only if every filter
        /// accepts it. Because of &amp;&amp;, once one filter rejects a file, the filters after it
        /// are not called.
        /// </summary>
        private void GetFiles(IList<ITemplateItemFilter> templateItemFilters, ChooserRootDataItem chooserRoot)
        {
            var folder = chooserRoot.AbsoluteFolderPath.Value;
            var filteredDirectorytemplates = GetDirectoryTemplate(folder, itemsFilter, SearchOption.AllDirectories);
            foreach(var directorytemplate in filteredDirectorytemplates)
            {
                if(asynchronousWorker.CancellationPending)
                {
                    return;
                }
                var matchedProperties = new List<KeyValuePair<string, string>>();
                var fitsCriteria = true;
                foreach(var templateItemFilter in templateItemFilters)
                {
                    fitsCriteria = fitsCriteria && templateItemFilter.FileMeetsCriteria(directorytemplate, matchedProperties);
                }

                if(fitsCriteria)
                {
                    var templateChooserItemViewModel = templateChooserItemFactory.CreateTemplateChooserItemViewModel();
                    var fileDisplayName = GetTemplateDisplayName(directorytemplate);
                    var displayName = string.IsNullOrWhiteSpace(fileDisplayName) ? Path.GetFileNameWithoutExtension(directorytemplate) : fileDisplayName;
                    templateChooserItemViewModel.Caption = string.Format(searchFileInformationPattern, displayName, Path.GetFileName(directorytemplate));
                    templateChooserItemViewModel.DisplayName = displayName;
                    templateChooserItemViewModel.Path = directorytemplate;
                    // InFolder is one of the view's sort keys, alongside DisplayName.
                    templateChooserItemViewModel.InFolder = GetTemplateInFolder(directorytemplate, chooserRoot);
                    templateChooserItemViewModel.IsFolder = false;
                    templateChooserItemViewModel.IsFile = true;
                    templateChooserItemViewModel.IsSearchResult = true;

                    asynchronousWorker.ReportProgress(0, templateChooserItemViewModel);
                }
            }
        }

        private void RaiseUpdateSearchStatus(SearchStatus searchStatus)
        {
            if(UpdateSearchStatus != null)
            {
                UpdateSearchStatus.Invoke(null, new EventArgs<SearchStatus>(searchStatus));
            }
        }

        /// <summary>
        /// Lazily yields only the subfolders that can be listed and that contain, somewhere below
        /// them, at least one file matching itemsFilter. This keeps empty branches out of the
        /// expanded tree.
        /// </summary>
        private IEnumerable<string> GetSubdirectories(string folderPath)
        {
            var subdirectories = fileSystem.GetSubdirectoriesOf((AbsoluteFolderPath)folderPath);
            foreach(var subdirectory in subdirectories)
            {
                var subdirectoryPath = (string)subdirectory;
                if(CheckFolderPermission(subdirectoryPath) && CheckValidFolder(subdirectoryPath))
                {
                    yield return subdirectoryPath;
                }
            }
        }

        /// <summary>
        /// Probes access by listing the folder's subfolders. Only UnauthorizedAccessException is
        /// turned into false, and any other exception propagates.
        /// </summary>
        private bool CheckFolderPermission(string folderPath)
        {
            try
            {
                fileSystem.GetSubdirectoriesOf((AbsoluteFolderPath)folderPath);
                return true;
            }
            catch(UnauthorizedAccessException)
            {
                return false;
            }
        }

        private bool CheckValidFolder(string folderPath)
        {
            try
            {
                // Any stops at the first pattern that has a recursive match.
                return itemsFilter.Any(entry => fileSystem.GetFilesOfRecursive((AbsoluteFolderPath)folderPath, entry).Any());
            }
            catch(UnauthorizedAccessException)
            {
                return false;
            }
        }

        /// <summary>
        /// Display names already held in ReferenceHolder.DisplayNameList are used as they are. Any
        /// other name is read from the template file through templateReader.
        /// </summary>
        private string GetTemplateDisplayName(string templatePath)
        {
            return ReferenceHolder.DisplayNameList.ContainsKey(templatePath)
                ? ReferenceHolder.DisplayNameList[templatePath]
                : templateReader.GetTemplateDisplayName(templatePath, "");

        }

        #region Item In Folder mapping

        /// <summary>
        /// Builds the "in folder" text from the chooser root's label and the template's folder,
        /// with the root's parent path cut out. For root C:\T\Root and file C:\T\Root\A\x.dot,
        /// rootFolder is C:\T and relativeSub is \Root\A, giving "Label\Root\A".
        /// </summary>
        private string GetTemplateInFolder(string templateFilePath, ChooserRootDataItem chooserRoot)
        {
            var subFolders = Path.GetDirectoryName(templateFilePath) ?? string.Empty;
            var rootFolder = Path.GetDirectoryName(chooserRoot.AbsoluteFolderPath.Value) ?? string.Empty;
            var relativeSub = rootFolder.Length == 0 ? subFolders : subFolders.Replace(rootFolder, string.Empty);
            // When nothing remains after the cut, only the label is shown.
            if(string.IsNullOrEmpty(relativeSub))
            {
                return chooserRoot.Label;
            }
            return string.Format(searchFileInFolderPattern, chooserRoot.Label, relativeSub);
        }

        #endregion
    }
}
