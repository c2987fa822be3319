using System;
using Appccelerate.Events;

namespace Melrotra.Dcml.TemplateChooser.Branding
{
    /// <summary>
    /// Exposes the functionality of the template chooser dialog view
    /// </summary>
    public interface IBrandedDialogPresenter : IPresenter
    {
        /// <summary>
        /// Gets the dialog result.
        /// </summary>
        /// <value>
        /// The dialog result.
        /// </value>
        string DialogResult { get; }

        /// <summary>
        /// Initializes the view.
        /// </summary>
        /// <param name="presenter">The presenter.</param>
        /// <param name="solutionName">The name of the solution.</param>
        /// <param name="title">The title.</param>
        /// <param name="acceptButtonCaption">Caption of the accept button.</param>
        /// <param name="abortButtonCaption">Caption of the abort button.</param>
        void Initialize(IPresenter presenter, string solutionName, string title, string acceptButtonCaption, string abortButtonCaption);

        /// <summary>
        /// Updates the dialog result.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">The <see cref="Appccelerate.Events.EventArgs" /> instance containing the event data.</param>
        void UpdateDialogResult(object sender, EventArgs<string> e);

        /// <summary>
        /// Handles the property change.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">The <see cref="Appccelerate.Events.EventArgs" /> instance containing the event data.</param>
        void HandleDialogCanAcceptChanged(object sender, EventArgs<bool> e);
    }
}
