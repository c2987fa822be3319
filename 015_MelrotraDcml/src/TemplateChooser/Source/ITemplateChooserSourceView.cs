using System;
using Appccelerate.Events;

namespace Melrotra.Dcml.TemplateChooser.Source
{
    /// <summary>
    /// View for the template chooser
    /// </summary>
    public interface ITemplateChooserSourceView : IView
    {
        /// <summary>
        /// Raised when the selection changes
        /// </summary>
        event EventHandler<EventArgs<ITemplateChooserItemViewModel>> TemplateChooserSourceSelectionChanged;

        /// <summary>
        /// Handles the select item.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        void HandleSelectItem(object sender, EventArgs<ITemplateChooserItemViewModel> e);
    }
}
