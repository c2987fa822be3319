using System.Windows.Controls;
using System.Windows.Input;

namespace Melrotra.Dcml.TemplateChooser
{
    /// <summary>
    ///     Holds domain data for the template chooser dialog.
    /// </summary>
    public interface ITemplateChooserDialogViewModel
    {
        /// <summary>
        ///     Gets or sets the template chooser source. Provides access to the source UserControl.
        /// </summary>
        /// <value>
        ///     The template chooser source.
        /// </value>
        UserControl TemplateChooserSource { get; set; }

        /// <summary>
        ///     Gets or sets the template search results. Provides access to the search UserControl.
        /// </summary>
        /// <value>
        ///     The template search results.
        /// </value>
        UserControl TemplateChooserSearchResults { get; set; }

        /// <summary>
        ///     Gets or sets the template target. Provides access to the target UserControl.
        /// </summary>
        /// <value>
        ///     The template target.
        /// </value>
        UserControl TemplateChooserTarget { get; set; }

        /// <summary>
        ///     Gets or sets a command that can be issued to clear the BIC, which is then observed by the template choosers
        ///     presenter.
        /// </summary>
        /// <value>
        ///     The clear cache command.
        /// </value>
        ICommand ClearCacheCommand { get; set; }

        /// <summary>
        /// Gets or sets the perform clear search command.
        /// </summary>
        /// <value>
        /// The perform clear search command.
        /// </value>
        ICommand PerformClearSearchCommand { get; set; }

        /// <summary>
        ///     Gets or sets the add to quick access command.
        /// </summary>
        /// <value>
        ///     The add to quick access command.
        /// </value>
        ICommand AddToQuickAccessCommand { get; set; }

        /// <summary>
        ///     Gets or sets the remove from quick access command.
        /// </summary>
        /// <value>
        ///     The remove from quick access command.
        /// </value>
        ICommand RemoveFromQuickAccessCommand { get; set; }

        /// <summary>
        ///     Gets or sets the add to favorites command.
        /// </summary>
        /// <value>The add to favorites command.</value>
        ICommand AddToFavoritesCommand { get; set; }

        /// <summary>
        ///     Gets or sets the remove from favorites command.
        /// </summary>
        /// <value>The remove from favorites command.</value>
        ICommand RemoveFromFavoritesCommand { get; set; }

        /// <summary>
        ///     Gets or sets the selected item in the template chooser.
        /// </summary>
        /// <value>
        ///     The selected item.
        /// </value>
        ITemplateChooserItemViewModel SelectedItem { get; set; }

        /// <summary>
        ///     Gets or sets the selected item, after switching to a new tab.
        /// </summary>
        /// <value>The saved selected item.</value>
        ITemplateChooserItemViewModel SavedSelectedItem { get; set; }

        /// <summary>
        ///     Gets or sets the title of the template chooser.
        /// </summary>
        /// <value>
        ///     The title.
        /// </value>
        string Title { get; set; }

        /// <summary>
        ///     Gets or sets the text that is displayed above the target template containers.
        /// </summary>
        /// <value>
        ///     The text.
        /// </value>
        string Text { get; set; }

        /// <summary>
        /// Gets or sets the perform clear search image in the template chooser.
        /// </summary>
        /// <value>
        /// The perform clear search image.
        /// </value>
        string PerformClearSearchImage { get; set; }

        /// <summary>
        /// Gets or sets the search string in the template chooser.
        /// </summary>
        /// <value>
        /// The ssearch string.
        /// </value>
        string SearchString { get; set; }

        /// <summary>
        ///     Gets or sets if search results should be displayed in the dialog or not.
        /// </summary>
        /// <value>
        ///     <c>true</c> if show search results; otherwise, <c>false</c>.
        /// </value>
        bool ShowSearchResults { get; set; }

        /// <summary>
        ///     Gets or sets whether the search should be happening (to be bound to the template choosers
        ///     'is busy' indicator).
        /// </summary>
        /// <value>
        ///     <c>true</c> if is searching; otherwise, <c>false</c>.
        /// </value>
        bool IsSearching { get; set; }

        /// <summary>
        ///     Gets or sets whether clearing the cache is allowed.
        /// </summary>
        /// <value>
        ///     <c>true</c> if is allow clear cache; otherwise, <c>false</c>.
        /// </value>
        bool IsAllowClearCache { get; set; }

        /// <summary>
        ///     Gets or sets whether the add to quick access button is enabled
        /// </summary>
        bool AddQuickAccessButtonEnabled { get; set; }

        /// <summary>
        ///     Gets or sets whether the remove from quick access button is enabled
        /// </summary>
        bool RemoveQuickAccessButtonEnabled { get; set; }

        /// <summary>
        /// Gets or sets whether the add to favorites button is enabled
        /// </summary>
        bool AddFavoritesButtonEnabled { get; set; }

        /// <summary>
        /// Gets or sets whether the remove from favorites button is enabled
        /// </summary>
        bool RemoveFavoritesButtonEnabled { get; set; }

        /// <summary>
        ///     Gets or sets the caption of the add to quick access button.
        /// </summary>
        /// <value>Caption of the add to quick access button.</value>
        string AddQuickAccessButtonCaption { get; set; }

        /// <summary>
        ///     Gets or sets the caption of the remove from quick access button.
        /// </summary>
        /// <value>Caption of the remove from quick access button.</value>
        string RemoveQuickAccessButtonCaption { get; set; }

        /// <summary>
        /// Gets or sets the caption of the add to favorites button.
        /// </summary>
        string AddFavoritesButtonCaption { get; set; }

        /// <summary>
        /// Gets or sets the caption of the remove from favorites button.
        /// </summary>
        string RemoveFavoritesButtonCaption { get; set; }
    }
}
