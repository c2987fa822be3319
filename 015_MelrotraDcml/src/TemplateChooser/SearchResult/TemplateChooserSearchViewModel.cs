/*
 * Holds the search results as a sortable observable collection created once and never replaced,
 * plus the current selection. The view binds to this model, and the presenter fills SearchResults.
 */
using System;
using Appccelerate.Events;

namespace Melrotra.Dcml.TemplateChooser.SearchResult
{
    public class TemplateChooserSearchViewModel : ITemplateChooserSearchViewModel
    {
        public event EventHandler SelectedItemChanged;

        public ITemplateChooserItemViewModel SelectedItem { get; set; }
        public ISortableObservableCollection<ITemplateChooserItemViewModel> SearchResults { get; private set; }

        public TemplateChooserSearchViewModel()
        {
            SearchResults = new SortableObservableCollection<ITemplateChooserItemViewModel>();
        }

        /// <summary>
        /// Stores the item the event carries, which may be null, then announces the change without
        /// passing the item along.
        /// </summary>
        public void HandleSelectedItemChanged(object sender, EventArgs<ITemplateChooserItemViewModel> e)
        {
            SelectedItem = e.Value;
            RaiseSelectedItemChanged();
        }

        private void RaiseSelectedItemChanged()
        {
            if(SelectedItemChanged != null)
            {
                SelectedItemChanged.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
