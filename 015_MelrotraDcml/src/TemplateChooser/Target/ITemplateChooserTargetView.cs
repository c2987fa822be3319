using System;
using Appccelerate.Events;

namespace Melrotra.Dcml.TemplateChooser.Target
{
    /// <summary>
    /// View interface for the template chooser target
    /// </summary>
    /// <seealso cref="IView" />
    public interface ITemplateChooserTargetView : IView
    {
        /// <summary>
        /// Occurs when the selected item in <see cref="ITemplateChooserTargetView"/> changed.</summary>
        event EventHandler<EventArgs<ITemplateChooserItemViewModel>> SelectedItemChanged;

        /// <summary>
        /// Occurs when a Favorite node is expanded.
        /// </summary>
        event EventHandler<EventArgs<ITemplateChooserItemViewModel>> TemplateChooserTargetItemExpanded;

        /// <summary>
        /// Occurs when a Target node is double clicked.
        /// </summary>
        event EventHandler TemplateChooserTargetItemDoubleClicked;

        /// <summary>
        /// Handles the select item.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        void HandleSelectItem(object sender, EventArgs<ITemplateChooserItemViewModel> e);
    }
}
