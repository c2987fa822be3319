using System;
using Appccelerate.Events;

namespace Melrotra.Dcml.TemplateChooser.SearchResult
{
    /// <summary>
    ///     Provides fields for <see cref="ITemplateChooserItemViewModel" /> and a list of search results
    ///     for the ItemsControl.
    /// </summary>
    public interface ITemplateChooserSearchViewModel
    {
        /// <summary>
        /// Occurs when selection of an item is changed.
        /// </summary>
        event EventHandler SelectedItemChanged;

        /// <summary>
        ///     Gets or sets the selected item.
        /// </summary>
        /// <value>
        ///     The selected item.
        /// </value>
        ITemplateChooserItemViewModel SelectedItem { get; set; }

        /// <summary>
        /// Gets the search results.
        /// </summary>
        /// <value>
        /// The search results.
        /// </value>
        ISortableObservableCollection<ITemplateChooserItemViewModel> SearchResults { get; }

        /// <summary>
        /// Handles the selected item changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        void HandleSelectedItemChanged(object sender, EventArgs<ITemplateChooserItemViewModel> e);
    }
}
