/*
 * One command toggles between starting a search and clearing it in the template chooser dialog.
 * When no results are shown, Execute runs PerformSearch, which marks the dialog as searching and
 * showing results and passes the search string to the search presenter. When results are shown,
 * Execute clears the search string, hides the results, restores the default search image and
 * reselects the item saved before the search. ReselectPreviousItem finds the saved item by path
 * and caption in the source children or in the target containers, depending on where it came from,
 * and asks the matching view to select it. The search box's Enter and Cancel handlers start a
 * search or cancel one.
 */
using Appccelerate.Events;
using Melrotra.Dcml.TemplateChooser.Source;
using Melrotra.Dcml.TemplateChooser.Target;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace Melrotra.Dcml.TemplateChooser.Command
{
    public class PerformClearSearchCommand : IPerformClearSearchCommand
    {
        #region Members
        private readonly ITemplateChooserDialogViewModel templateChooserDialogViewModel;
        private readonly ITemplateChooserDialogView templateChooserDialogView;
        private readonly ITemplateChooserSourceViewModel templateChooserSourceViewModel;
        private readonly ITemplateChooserSourceView templateChooserSourceView;
        private readonly ITemplateChooserTargetViewModel templateChooserTargetViewModel;
        private readonly ITemplateChooserTargetView templateChooserTargetView;
        private readonly SearchResult.ITemplateChooserSearchPresenter templateChooserSearchPresenter;
        #endregion

        #region Constructor
        public PerformClearSearchCommand(
            ITemplateChooserDialogViewModel templateChooserDialogViewModel, 
            ITemplateChooserDialogView templateChooserDialogView, 
            ITemplateChooserSourceViewModel templateChooserSourceViewModel, 
            ITemplateChooserSourceView templateChooserSourceView, 
            ITemplateChooserTargetViewModel templateChooserTargetViewModel, 
            ITemplateChooserTargetView templateChooserTargetView,
            SearchResult.ITemplateChooserSearchPresenter templateChooserSearchPresenter)
        {
            this.templateChooserDialogViewModel = templateChooserDialogViewModel;
            this.templateChooserDialogView = templateChooserDialogView;
            this.templateChooserSourceViewModel = templateChooserSourceViewModel;
            this.templateChooserSourceView = templateChooserSourceView;
            this.templateChooserTargetViewModel = templateChooserTargetViewModel;
            this.templateChooserTargetView = templateChooserTargetView;
            this.templateChooserSearchPresenter = templateChooserSearchPresenter;
        }
        #endregion // Constructor

        #region ICommand members

        public void Execute(object parameter)
        {
            // ShowSearchResults decides the direction of the toggle: false means this press starts
            // a search.
            if (!this.templateChooserDialogViewModel.ShowSearchResults)
            {
                PerformSearch();
                return;
            }

            // Reset search string
            if (!string.IsNullOrEmpty(this.templateChooserDialogViewModel.SearchString))
            {
                this.templateChooserDialogViewModel.SearchString = string.Empty;
            }

            this.templateChooserDialogViewModel.ShowSearchResults = false;
            this.templateChooserDialogViewModel.PerformClearSearchImage =
                "Images/performsearch_default_16.png";

            // Selection is restored last, once the search string, results flag and image have
            // already been reset.
            this.ReselectPreviousItem();
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        /// <summary>
        /// Handlers are dropped because CanExecute is always true, so there is never a change to
        /// report.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add { }
            remove { }
        }

        #endregion // ICommand members

        #region Event handling

        /// <summary>
        /// Unlike Execute, Enter always searches, even while results are shown, because CanExecute
        /// is constant true.
        /// </summary>
        public void HandleSearchBoxEnterPressed(object sender, EventArgs e)
        {
            if (CanExecute(null))
            {
                this.PerformSearch();
            }
        }

        public void HandleSearchBoxCancelPressed(object sender, EventArgs e)
        {
            this.templateChooserSearchPresenter.CancelSearch();
        }

        #endregion // Event handling

        #region Helpers

        /// <summary>
        /// Performs the search.
        /// </summary>
        private void PerformSearch()
        {
            // A null or empty search string starts nothing and leaves IsSearching and
            // ShowSearchResults as they were.
            if (!string.IsNullOrEmpty(this.templateChooserDialogViewModel.SearchString))
            {
                this.templateChooserDialogViewModel.IsSearching = true;
                this.templateChooserDialogViewModel.ShowSearchResults = true;

                // Search!
                this.templateChooserSearchPresenter.PerformSearch(
                    this.templateChooserDialogViewModel.SearchString);
            }

            // Runs whether or not a search started, so the dialog view's key press handling is
            // switched off after every attempt.
            this.templateChooserDialogView.IsKeyPressHandling = false;
        }

        /// <summary>
        /// Reselects the previous item.
        /// </summary>
        private void ReselectPreviousItem()
        {
            var savedSelectedItem = this.templateChooserDialogViewModel.SavedSelectedItem;
            // Nothing is reselected when no item was saved before the search.
            if (savedSelectedItem == null)
            {
                return;
            }

            // The saved item's IsSourceItem flag chooses both the list it is looked up in and the
            // view asked to select it.
            if (savedSelectedItem.IsSourceItem)
            {
                var reselectItem = GetReselectItem(
                    savedSelectedItem,
                    this.templateChooserSourceViewModel.Children);

                // reselectItem is null when no entry matches both path and caption, and it is
                // passed on as is.
                this.templateChooserSourceView.HandleSelectItem(
                        this,
                        new Appccelerate.Events.EventArgs<ITemplateChooserItemViewModel>(reselectItem));
            }
            else
            {
                var reselectItem = GetReselectItem(
                    savedSelectedItem,
                    this.templateChooserTargetViewModel.TemplateContainers);

                this.templateChooserTargetView.HandleSelectItem(
                        this,
                        new Appccelerate.Events.EventArgs<ITemplateChooserItemViewModel>(reselectItem));
            }
        }

        /// <summary>
        /// Gets the reselect item.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="collection">The collection.</param>
        /// <returns></returns>
        private ITemplateChooserItemViewModel GetReselectItem(
            ITemplateChooserItemViewModel item,
            IList<ITemplateChooserItemViewModel> collection)
        {
            // Matches on both Path and Caption and returns the first such entry, or null.
            return collection.FirstOrDefault(x => item != null && x.Path == item.Path && x.Caption == item.Caption);
        }

        #endregion // Helpers
    }
}
