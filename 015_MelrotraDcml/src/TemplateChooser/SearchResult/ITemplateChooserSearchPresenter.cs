using System;
using System.Collections.Generic;
using Appccelerate.Events;
using Melrotra.Solutions.SolutionParts.DataItems.ChooserRoots;

namespace Melrotra.Dcml.TemplateChooser.SearchResult
{
    /// <summary>
    /// Presenter for management in the <see cref="TemplateChooserSearchView"/>.
    /// </summary>
    public interface ITemplateChooserSearchPresenter : IPresenter
    {
        /// <summary>
        ///     Handle to execute found filenames before the start search
        /// </summary>
        event EventHandler HandleBeforeSearch;

        /// <summary>
        /// Occurs when the the search status(Busy/Ready) changes.
        /// </summary>
        event EventHandler<EventArgs<TemplateChooserSearchPresenter.SearchStatus>> UpdateSearchStatus;

        /// <summary>
        ///     Occurs when the TreeView item needs to display button(AddToQuickAccess and AddToFavorites)
        /// </summary>
        event EventHandler<EventArgs<ITemplateChooserItemViewModel>> HandleDisplayCommandButtons;

        /// <summary>
        ///     Occurs when the TemplateChooserDialogView needs to set the AddToFavorice & RemoveFromFavorite button status
        /// </summary>
        event EventHandler<EventArgs<bool>> HandleDisplayFunctionButtons;

        /// <summary>
        /// Loads the specified chooser root.
        /// </summary>
        /// <param name="chooserRoots">The chooserRoot.</param>
        /// <param name="itemsFilter">File extensions and ShortcutPaths to filter on, to be displayed by TemplateChooser</param>
        void Initialize(IEnumerable<ChooserRootDataItem> chooserRoots, string[] itemsFilter);

        /// <summary>
        /// Performs seach process with the specified search string. Used the <see cref="ITemplateItemFilter"/> to search.
        /// </summary>
        /// <param name="searchString">The search string.</param>
        void PerformSearch(string searchString);

        /// <summary>
        /// Cancels the search.
        /// </summary>
        void CancelSearch();

        /// <summary>
        /// Handles the template chooser search item expanded.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        void HandleTreeViewItemExpanded(object sender, EventArgs<ITemplateChooserItemViewModel> e);
    }
}
