/*
 * Fills the template chooser's source pane and lists folder contents for it. Initialize stores the
 * chooser roots, quick-access data and file-name patterns. Show then rebuilds Children as a
 * QuickAccess header, a Favorites header, existing quick-access folders and accessible chooser
 * roots, loads existing favorite templates into Favorites, and restores the selection saved in
 * window settings. Save writes the selected caption back and rewrites the quick-access file from
 * the current items. GetTargetFolderContainer lists a folder's qualifying subfolders and
 * templates, sharing listings and display names through the ReferenceHolder caches.
 */
namespace Melrotra.Dcml.TemplateChooser.Source
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Linq;
	using System.Windows;

	using Appccelerate.IO;

	using Functions;
	using Functions.Replacing;

	using Melrotra.Languages;

	using Melrotra.Solutions.SolutionParts.QuickAccess;

	using Templates;

	using Translations;

	using Melrotra.Solutions.SolutionParts.DataItems.ChooserRoots;

	using IO;

	using Branding;

	public class TemplateChooserSourcePresenter : ITemplateChooserSourcePresenter
	{
		/// <summary>
		/// Settings key, within the MelrotraTemplateChooser section, under which Save stores the
		/// selected caption and Show reads it back.
		/// </summary>
		public const string TemplateChooserSourceInitItem = "SourceInitItem";

		private const string QuickAccessIcon = "../Images/quickaccess_default.png";
		private const string FavoritesIcon = "../Images/favorites_default.png";

		/// <summary>
		/// Folder listings with at least this many entries are cached: a folder with 500 entries is
		/// cached, while one with 499 is read from disk on every call.
		/// </summary>
		private const int NumberOfItemsToCache = 500;

		private readonly ITemplateChooserSourceViewModel templateChooserSourceViewModel;
		private readonly ITemplateChooserItemFactory templateChooserItemFactory;
		private readonly TranslateFunctionTransformer translateFunctionTransformer;
		private readonly ITextFunctionReplacer textFunctionReplacer;
		private readonly IViewTranslator viewTranslator;
		private readonly ITemplateReader templateReader;
		private readonly IFileSystem fileSystem;
		private readonly IWindowSettingsHandler windowSettingsHandler;
		private readonly Melrotra.Translations.ITranslator translator;

		/// <summary>
		/// Set only by Initialize; Show reads chooserRoots without a null check and Save reads
		/// quickAccess without one, so Initialize must come first.
		/// </summary>
		private IEnumerable<ChooserRootDataItem> chooserRoots;
		private IQuickAccess quickAccess;
		/// <summary>
		/// File-name patterns used both to list templates in a folder and to decide whether a
		/// subfolder holds any template at any depth.
		/// </summary>
		private string[] itemsFilter;

		public TemplateChooserSourcePresenter(
			IWindowSettingsHandler windowSettingsHandler,
			ITemplateChooserSourceViewModel templateChooserSourceViewModel,
			ITemplateChooserItemFactory templateChooserItemFactory,
			TranslateFunctionTransformer translateFunctionTransformer,
			ITextFunctionReplacer textFunctionReplacer,
			IViewTranslator viewTranslator,
			ITemplateReader templateReader,
			IFileSystem fileSystem,
			Melrotra.Translations.ITranslator translator)
		{
			this.windowSettingsHandler = windowSettingsHandler;
			this.templateChooserSourceViewModel = templateChooserSourceViewModel;
			this.templateChooserItemFactory = templateChooserItemFactory;
			this.translateFunctionTransformer = translateFunctionTransformer;
			this.textFunctionReplacer = textFunctionReplacer;
			this.viewTranslator = viewTranslator;
			this.templateReader = templateReader;
			this.fileSystem = fileSystem;
			this.translator = translator;
		}

		/// <summary>
		/// Returns the view model's own list, so changes made through it are what Save persists as
		/// favorites.
		/// </summary>
		public IList<ITemplateChooserItemViewModel> Favorites
		{
			get
			{
				return this.templateChooserSourceViewModel.Favorites;
			}
		}

		public void Initialize(
			IEnumerable<ChooserRootDataItem> chooserRoots,
			IQuickAccess quickAccess,
			string[] itemsFilter)
		{
			this.chooserRoots = chooserRoots;
			this.quickAccess = quickAccess;
			this.itemsFilter = itemsFilter;
		}

		public void Show()
		{
			this.templateChooserSourceViewModel.Children.Clear();
			this.templateChooserSourceViewModel.Children.Add(this.CreateQuickAccess());
			this.templateChooserSourceViewModel.Children.Add(this.CreateFavorites());

			if (this.quickAccess != null && this.quickAccess.FolderPaths != null)
			{
				foreach (var folderPath in this.quickAccess.FolderPaths)
				{
					// Missing folders are skipped, and because Save rebuilds the quick-access list
					// from Children, they drop out of the file on the next Save.
					if (!this.fileSystem.DirectoryExists(folderPath))
					{
						continue;
					}

					var viewModel = this.templateChooserItemFactory.CreateTemplateChooserItemViewModel();
					viewModel.Caption = this.viewTranslator.Translate(folderPath, folderPath, new DirectoryInfo(folderPath).Name);
					viewModel.Path = folderPath;
					viewModel.IsQuickAccess = true;
					viewModel.IsFolder = true;
					viewModel.IsSourceItem = true;
					viewModel.IsSubItem = true;

					// The predicate matches only quick-access folder entries; neither header has
					// IsFolder set.
					this.templateChooserSourceViewModel.Children.AddAndSort(
						viewModel,
						x => x.IsQuickAccess && x.IsFolder,
						2);
				}
			}

			if (this.quickAccess != null && this.quickAccess.FavoriteTemplatePaths != null)
			{
				foreach (var favoriteTemplatePath in this.quickAccess.FavoriteTemplatePaths)
				{
					// A failure while checking or reading one favorite skips only that entry,
					// which then also disappears from the file on the next Save.
					try
					{
						if (!this.fileSystem.FileExists(favoriteTemplatePath))
						{
							continue;
						}

						var viewModel = this.templateChooserItemFactory.CreateTemplateChooserItemViewModel();
						var displayName = this.GetTemplateDisplayName(favoriteTemplatePath);
						// A missing or blank display name falls back to the file name, e.g. Offer
						// for C:\Templates\Offer.dotx.
						viewModel.Caption = string.IsNullOrWhiteSpace(displayName) ? Path.GetFileNameWithoutExtension(favoriteTemplatePath) : displayName;
						viewModel.Path = favoriteTemplatePath;
						viewModel.IsFavorites = true;
						viewModel.IsFile = true;
						viewModel.IsQuickAccess = true;

						this.templateChooserSourceViewModel.Favorites.Add(viewModel);
					}
					catch (Exception)
					{
					}
				}
			}

			// Sorting uses the raw Label, before translation and replacement, so the shown
			// captions need not be in alphabetical order.
			foreach (var chooserRoot in this.chooserRoots.OrderBy(x => x.Label))
			{
				if (this.fileSystem.DirectoryExists(chooserRoot.AbsoluteFolderPath) && this.CheckFolderPermission(chooserRoot.AbsoluteFolderPath))
				{
					var viewModel = this.templateChooserItemFactory.CreateTemplateChooserItemViewModel();
					// The label passes through the translate-function transformer first and then
					// through the text-function replacer.
					var labelTranslated = this.translateFunctionTransformer.Transform(chooserRoot.Label);
					var labelReplaced = this.textFunctionReplacer.ReplaceIn(labelTranslated);
					viewModel.Caption = labelReplaced;
					viewModel.Path = chooserRoot.AbsoluteFolderPath;
					viewModel.IsChooserRoot = true;
					viewModel.IsFolder = true;
					viewModel.IsSourceItem = true;

					this.templateChooserSourceViewModel.Children.Add(viewModel);
				}
			}

			// The saved caption is matched only against Children, so a saved favorite is not
			// restored, and an unmatched caption leaves SelectedItem null.
			var initSelectedItem = this.windowSettingsHandler.LoadFromSettingsDocument("MelrotraTemplateChooser", TemplateChooserSourceInitItem);
			if (!string.IsNullOrEmpty(initSelectedItem))
			{
				this.templateChooserSourceViewModel.SelectedItem = this.templateChooserSourceViewModel.Children
					.FirstOrDefault(x => x.Caption == initSelectedItem);
			}
			else
			{
				// Headers and quick-access folders all have IsQuickAccess, so the default is the
				// first chooser root in label order, or null when none was listed.
				this.templateChooserSourceViewModel.SelectedItem = this.templateChooserSourceViewModel.Children
					.FirstOrDefault(x => !x.IsQuickAccess && !x.IsFavorites);
			}
		}

		public void Save()
		{
			// With nothing selected, the previously saved caption is left as it was.
			if (this.templateChooserSourceViewModel.SelectedItem != null)
			{
				this.windowSettingsHandler.SaveToSettingsDocument("MelrotraTemplateChooser", TemplateChooserSourceInitItem, this.templateChooserSourceViewModel.SelectedItem.Caption);
			}

			// IsSubItem excludes the QuickAccess header and !IsFavorites excludes the Favorites
			// header, leaving only the quick-access folders.
			var quickAccesses = this.templateChooserSourceViewModel.Children.Where(x => x.IsQuickAccess && x.IsSubItem && !x.IsFavorites).ToList();

			// A new QuickAccess object with the same file path replaces the old one before saving.
			this.quickAccess = this.UpdateQuickAccess(this.quickAccess.AbsoluteFilePath, quickAccesses, this.templateChooserSourceViewModel.Favorites);
			this.quickAccess.SaveToQuickAccessFileDocument();
		}

		public IList<ITemplateChooserItemViewModel> GetTargetFolderContainer(string parentFolder, bool getSubfolderItems = true)
		{
			IList<ITemplateChooserItemViewModel> folderContent;

			// ReferenceHolder is shared across presenters, so a cached folder returns the same
			// list instance and does not reflect later changes on disk.
			if (ReferenceHolder.TemplateChooserItemList.ContainsKey(parentFolder))
			{
				ReferenceHolder.TemplateChooserItemList.TryGetValue(parentFolder, out folderContent);
				return folderContent;
			}

			var resultFolderContainer = this.GetFolderContainer(parentFolder, getSubfolderItems);

			if (resultFolderContainer.Count >= NumberOfItemsToCache)
			{
				ReferenceHolder.TemplateChooserItemList.TryAdd(parentFolder, resultFolderContainer);
			}

			return resultFolderContainer;
		}

		private IList<ITemplateChooserItemViewModel> GetFolderContainer(string parentFolder, bool getSubfolderItems = true)
		{
			var resultFolderContainer = new List<ITemplateChooserItemViewModel>();
			var resultTemplateContainer = new List<ITemplateChooserItemViewModel>();

			var subfolderPaths = this.GetSubdirectories(parentFolder);
			foreach (var subfolderPath in subfolderPaths)
			{
				var viewModel = this.CreateNewDirectoryViewModel(subfolderPath);
				// Each subfolder gets a single placeholder child instead of its contents; the
				// subfolder's own items are not listed here.
				viewModel.Children.Add(this.CreateTemporaryTemplate());
				
				if (viewModel != null)
				{
					resultFolderContainer.Add(viewModel);
				}
			}

			// Only the folder's own files are searched; a template whose view model cannot be
			// built is skipped by the empty catch.
			var templateList = this.GetDirectoryTemplate(parentFolder, this.itemsFilter, SearchOption.TopDirectoryOnly);
			foreach (var templateFilePath in templateList)
			{
				try
				{
					var templateViewModel = this.CreateNewFileViewModel(templateFilePath);
					if (templateViewModel != null)
					{
						resultTemplateContainer.Add(templateViewModel);
					}
				}
				catch (Exception)
				{

				}

			}

			// Folders come first, then templates, each group ordered by caption: folders Zeta and
			// Alpha with the template Budget give Alpha, Zeta, Budget.
			resultFolderContainer = resultFolderContainer.OrderBy(x => x.Caption).ToList();
			resultFolderContainer.AddRange(resultTemplateContainer.OrderBy(x => x.Caption));

			return resultFolderContainer;
		}

		private IList<string> GetDirectoryTemplate(string folder, string[] searchPattern, SearchOption searchOption)
		{
			var result = new List<string>();
			var invalidCharacters = this.GetIllegalSearchStringCharacters();

			foreach (var pattern in searchPattern)
			{
				// A pattern containing a character that is invalid in file names, other than the
				// wildcards, is skipped instead of being passed to GetFiles, which would throw on
				// it.
				if (invalidCharacters.Any(illegalCharacter => pattern.Contains(illegalCharacter)))
				{
					continue;
				}

				// GetFiles can return names that only loosely match, e.g. *.dot also returns .dotx
				// files, so each name is matched again with IsLike, and hidden or unreadable files
				// are removed.
				var files = Directory.GetFiles(folder, pattern, searchOption);
				result.AddRange(files.Where(
					file => Path.GetFileName(file).IsLike(pattern) && !this.FileIsHidden(file) && this.CheckFilePermission(file)));
			}

			result.Sort();
			return result;
		}

		private List<char> GetIllegalSearchStringCharacters()
		{
			// Path.GetInvalidFileNameChars includes * and ?, which are removed so that wildcard
			// patterns pass the check.
			var charactersToRemove = new List<char>(Path.GetInvalidFileNameChars());
			charactersToRemove.Remove('*');
			charactersToRemove.Remove('?');
			return charactersToRemove;
		}

		private IQuickAccess UpdateQuickAccess(AbsoluteFilePath quickAccessPath, IList<ITemplateChooserItemViewModel> quickAccesses, IList<ITemplateChooserItemViewModel> favorites)
		{
			return new QuickAccess
			{
				AbsoluteFilePath = quickAccessPath,
				FolderPaths = quickAccesses.Select(x => (AbsoluteFolderPath)x.Path).ToList(),
				FavoriteTemplatePaths = favorites.Select(x => (AbsoluteFilePath)x.Path).ToList()
			};
		}

		private bool FileIsHidden(string file)
		{
			var attribute = System.IO.File.GetAttributes(file);
			return (attribute & FileAttributes.Hidden) == FileAttributes.Hidden;
		}

		private IEnumerable<string> GetSubdirectories(string folderPath)
		{
			// Yields lazily, keeping only subfolders that can be listed and that contain at least
			// one file matching a pattern somewhere below them.
			var subfolderPaths = this.fileSystem.GetSubdirectoriesOf((AbsoluteFolderPath)folderPath);
			foreach (var subfolderPath in subfolderPaths)
			{
				if (this.CheckFolderPermission(subfolderPath) && this.CheckValidFolder(subfolderPath))
				{
					yield return subfolderPath;
				}
			}
		}

		private ITemplateChooserItemViewModel CreateNewDirectoryViewModel(string path)
		{
			var viewModel = this.templateChooserItemFactory.CreateTemplateChooserItemViewModel();
			var catalogCaption = this.translator.Translate(path, new Language(System.Threading.Thread.CurrentThread.CurrentCulture.Name));

			viewModel.Path = path;
			viewModel.Caption = this.viewTranslator.Translate(path, path, new DirectoryInfo(path).Name);
			viewModel.IsFolder = true;

			return viewModel;
		}

		private ITemplateChooserItemViewModel CreateNewFileViewModel(string path)
		{
			var viewModel = this.templateChooserItemFactory.CreateTemplateChooserItemViewModel();
			viewModel.Path = path;
			var displayName = this.GetTemplateDisplayName(path);
			viewModel.Caption = string.IsNullOrWhiteSpace(displayName) ? Path.GetFileNameWithoutExtension(path) : displayName;
			viewModel.IsFile = true;

			return viewModel;
		}

		private ITemplateChooserItemViewModel CreateTemporaryTemplate()
		{
			var viewModel = this.templateChooserItemFactory.CreateTemplateChooserItemViewModel();
			viewModel.Caption = "TemporaryTemplate";
			return viewModel;
		}

		private bool CheckFolderPermission(string folderPath)
		{
			// Access is tested by actually listing subfolders; only UnauthorizedAccessException
			// gives false, and other errors reach the caller.
			try
			{
				this.fileSystem.GetSubdirectoriesOf((AbsoluteFolderPath)folderPath);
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
				// Any stops at the first pattern that finds a file.
				return this.itemsFilter.Any(entry => this.fileSystem.GetFilesOfRecursive((AbsoluteFolderPath)folderPath, entry).Any());
			}
			catch (UnauthorizedAccessException)
			{
				return false;
			}
		}

		private bool CheckFilePermission(string filePath)
		{
			try
			{
				// Readability is tested by loading the file; only UnauthorizedAccessException maps
				// to false.
				this.fileSystem.LoadFrom((AbsoluteFilePath)filePath);
				return true;
			}
			catch (UnauthorizedAccessException)
			{
				return false;
			}
		}

		private ITemplateChooserItemViewModel CreateQuickAccess()
		{
			// The QuickAccess header lacks IsSubItem, which keeps it out of the folder list that
			// Save writes.
			var viewModel = this.templateChooserItemFactory.CreateTemplateChooserItemViewModel();
			viewModel.Caption = this.viewTranslator.Translate("Form.Caption.QuickAccess", "QuickAccess", "QuickAccess");
			viewModel.IsQuickAccess = true;
			viewModel.IsSourceItem = true;
			viewModel.ImagePath = QuickAccessIcon;

			return viewModel;
		}

		private ITemplateChooserItemViewModel CreateFavorites()
		{
			// IsFavorites keeps this header out of both Save's folder list and the default
			// selection.
			var viewModel = this.templateChooserItemFactory.CreateTemplateChooserItemViewModel();
			viewModel.Caption = this.viewTranslator.Translate("Form.Caption.Favorites", "Favorites", "Favorites");
			viewModel.IsQuickAccess = true;
			viewModel.IsFavorites = true;
			viewModel.IsSourceItem = true;
			viewModel.IsSubItem = true;
			viewModel.ImagePath = FavoritesIcon;

			return viewModel;
		}

		private string GetTemplateDisplayName(string templatePath)
		{
			// Cached display names are used first; otherwise the template is read with an empty
			// default, and the result is not cached here.
			if (ReferenceHolder.DisplayNameList.ContainsKey(templatePath))
			{
				return ReferenceHolder.DisplayNameList[templatePath];
			}

			return this.templateReader.GetTemplateDisplayName(templatePath, string.Empty);
		}
	}
}
