/*
 * View model of the template chooser dialog. It exposes text, button captions and enabled flags,
 * the hosted panes as user controls, commands and search state for binding. Only the flags, the
 * clear-search image and the search string raise PropertyChanged, using args created once per
 * class. Captions, title, text, panes, commands and the selected items are plain auto-properties
 * that raise nothing. Clearing the search text while results are shown runs
 * PerformClearSearchCommand, so that command must be assigned before ShowSearchResults becomes
 * true.
 */
namespace Melrotra.Dcml.TemplateChooser
{
	using System.Windows.Controls;
	using System.Windows.Input;

	public class TemplateChooserDialogViewModel : NotifyPropertyChangedImplementation, ITemplateChooserDialogViewModel
	{
		/// <summary>
		/// Each args instance is created once and reused by its setter; the lambda names the
		/// property the args stand for.
		/// </summary>
		private static readonly System.ComponentModel.PropertyChangedEventArgs ShowSearchResultsChanged =
			CreatePropertyChangedEventArgs<TemplateChooserDialogViewModel>(templateChooserDialogViewModel => templateChooserDialogViewModel.ShowSearchResults);

		private static readonly System.ComponentModel.PropertyChangedEventArgs IsSearchingChanged =
			CreatePropertyChangedEventArgs<TemplateChooserDialogViewModel>(templateChooserDialogViewModel => templateChooserDialogViewModel.IsSearching);

		private static readonly System.ComponentModel.PropertyChangedEventArgs IsAllowClearCacheChanged =
			CreatePropertyChangedEventArgs<TemplateChooserDialogViewModel>(templateChooserDialogViewModel => templateChooserDialogViewModel.IsAllowClearCache);

		private static readonly System.ComponentModel.PropertyChangedEventArgs SearchStringChanged =
			CreatePropertyChangedEventArgs<TemplateChooserDialogViewModel>(templateChooserDialogViewModel => templateChooserDialogViewModel.SearchString);

		private static readonly System.ComponentModel.PropertyChangedEventArgs PerformClearSearchImageChanged =
			CreatePropertyChangedEventArgs<TemplateChooserDialogViewModel>(templateChooserDialogViewModel => templateChooserDialogViewModel.PerformClearSearchImage);

		private static readonly System.ComponentModel.PropertyChangedEventArgs AddQuickAccessButtonEnabledChanged =
			CreatePropertyChangedEventArgs<TemplateChooserDialogViewModel>(templateChooserDialogViewModel => templateChooserDialogViewModel.AddQuickAccessButtonEnabled);

		private static readonly System.ComponentModel.PropertyChangedEventArgs RemoveQuickAccessButtonEnabledChanged =
			CreatePropertyChangedEventArgs<TemplateChooserDialogViewModel>(templateChooserDialogViewModel => templateChooserDialogViewModel.RemoveQuickAccessButtonEnabled);

		private static readonly System.ComponentModel.PropertyChangedEventArgs AddFavoritesButtonEnabledChanged =
			CreatePropertyChangedEventArgs<TemplateChooserDialogViewModel>(templateChooserDialogViewModel => templateChooserDialogViewModel.AddFavoritesButtonEnabled);

		private static readonly System.ComponentModel.PropertyChangedEventArgs RemoveFavoritesButtonEnabledChanged =
			CreatePropertyChangedEventArgs<TemplateChooserDialogViewModel>(templateChooserDialogViewModel => templateChooserDialogViewModel.RemoveFavoritesButtonEnabled);

		private bool showSearchResults;

		private bool isSearching;

		private bool isAllowClearCache;

		private bool addQuickAccessButtonEnabled;

		private bool removeQuickAccessButtonEnabled;

		private bool addFavoritesButtonEnabled;

		private bool removeFavoritesButtonEnabled;

		private string searchString;

		private string performClearSearchImage;

		/// <summary>
		/// SearchString goes through its setter. Because ShowSearchResults is still false here, the
		/// clear command, which is still null, is not executed. The captions stay null until set.
		/// </summary>
		public TemplateChooserDialogViewModel()
		{
			Title = string.Empty;
			Text = string.Empty;
			SearchString = string.Empty;
		}

		/// <summary>
		/// Changes to these two properties are not announced, so bindings do not see values
		/// assigned in code.
		/// </summary>
		public ITemplateChooserItemViewModel SelectedItem { get; set; }

		public ITemplateChooserItemViewModel SavedSelectedItem { get; set; }

		public string Title { get; set; }

		public string Text { get; set; }

		public string AddQuickAccessButtonCaption { get; set; }

		public string RemoveQuickAccessButtonCaption { get; set; }

		public string AddFavoritesButtonCaption { get; set; }

		public string RemoveFavoritesButtonCaption { get; set; }

		public bool AddQuickAccessButtonEnabled
		{
			get
			{
				return addQuickAccessButtonEnabled;
			}

			// Like the other notifying setters, this one raises PropertyChanged on every
			// assignment, even when the value is unchanged.
			set
			{
				addQuickAccessButtonEnabled = value;
				OnPropertyChanged(AddQuickAccessButtonEnabledChanged);
			}
		}

		public bool RemoveQuickAccessButtonEnabled
		{
			get
			{
				return removeQuickAccessButtonEnabled;
			}

			set
			{
				removeQuickAccessButtonEnabled = value;
				OnPropertyChanged(RemoveQuickAccessButtonEnabledChanged);
			}
		}

		public bool AddFavoritesButtonEnabled
		{
			get
			{
				return addFavoritesButtonEnabled;
			}

			set
			{
				addFavoritesButtonEnabled = value;
				OnPropertyChanged(AddFavoritesButtonEnabledChanged);
			}
		}

		public bool RemoveFavoritesButtonEnabled
		{
			get
			{
				return removeFavoritesButtonEnabled;
			}

			set
			{
				removeFavoritesButtonEnabled = value;
				OnPropertyChanged(RemoveFavoritesButtonEnabledChanged);
			}
		}

		/// <summary>
		/// These hold the source, search-result and target panes as controls for the dialog to
		/// host. They are set from outside and nothing here creates them.
		/// </summary>
		public UserControl TemplateChooserSource { get; set; }

		public UserControl TemplateChooserSearchResults { get; set; }

		public UserControl TemplateChooserTarget { get; set; }

		public ICommand ClearCacheCommand { get; set; }

		public ICommand PerformClearSearchCommand { get; set; }

		public ICommand AddToQuickAccessCommand { get; set; }

		public ICommand RemoveFromQuickAccessCommand { get; set; }

		public ICommand AddToFavoritesCommand { get; set; }

		public ICommand RemoveFromFavoritesCommand { get; set; }

		public string PerformClearSearchImage
		{
			get
			{
				return performClearSearchImage;
			}

			set
			{
				performClearSearchImage = value;
				OnPropertyChanged(PerformClearSearchImageChanged);
			}
		}

		public string SearchString
		{
			get
			{
				return searchString;
			}

			set
			{
				searchString = value;
				OnPropertyChanged(SearchStringChanged);
				// The check runs after the notification. For example, with results shown, setting
				// "" or null stores the value, notifies, then executes the clear command with a
				// null parameter. Setting "abc", or "" while no results are shown, only stores and
				// notifies.
				if (string.IsNullOrEmpty(value) && ShowSearchResults)
				{
					PerformClearSearchCommand.Execute(null);
				}
			}
		}

		public bool ShowSearchResults
		{
			get
			{
				return showSearchResults;
			}

			set
			{
				showSearchResults = value;
				OnPropertyChanged(ShowSearchResultsChanged);
			}
		}

		public bool IsSearching
		{
			get
			{
				return isSearching;
			}

			set
			{
				isSearching = value;
				OnPropertyChanged(IsSearchingChanged);
			}
		}

		public bool IsAllowClearCache
		{
			get
			{
				return isAllowClearCache;
			}

			set
			{
				isAllowClearCache = value;
				OnPropertyChanged(IsAllowClearCacheChanged);
			}
		}
	}
}
