using System;
using Appccelerate.Events;

namespace Melrotra.Dcml.TemplateChooser.SearchResult
{
    /// <summary>
    /// Lists search results; double-click and selection changes are passed on to the presenter.
    /// </summary>
    public interface ITemplateChooserSearchView : IView
    {
        /// <summary>
        /// Occurs when template search item receives a double-click event.
        /// </summary>
        event EventHandler TemplateItemDoubleClicked;

        /// <summary>
        /// Occurs when the selected item in the view has changed.
        /// </summary>
        event EventHandler<EventArgs<ITemplateChooserItemViewModel>> SelectedItemChanged;

        /// <summary>
        /// Occurs when the TemplateChooserSearch TreeView Item is expanded.
        /// </summary>
        event EventHandler<EventArgs<ITemplateChooserItemViewModel>> TemplateChooserSearchItemExpanded;

        /// <summary>
        /// Handles the search finished.
        /// </summary>
        void HandleSearchFinished();
    }
}
