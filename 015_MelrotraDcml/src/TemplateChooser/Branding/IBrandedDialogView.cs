using System;

namespace Melrotra.Dcml.TemplateChooser.Branding
{
    /// <summary>
    /// Hosts a child view inside a branded dialog with OK and Cancel buttons.
    /// </summary>
    public interface IBrandedDialogView
    {
        /// <summary>
        /// Occurs when [ok button clicked].
        /// </summary>
        event EventHandler OkButtonClicked;
        /// <summary>
        /// Occurs when [cancel button clicked].
        /// </summary>
        event EventHandler CancelButtonClicked;

        /// <summary>
        /// Raises the event <see cref="OkButtonClicked"/>
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        void RaiseOkButtonClick(object sender, EventArgs e);

        /// <summary>
        /// Shows the dialog.
        /// </summary>
        void ShowAsDialog();

        /// <summary>
        /// Initializes the child view.
        /// </summary>
        /// <param name="dialogChildView">The dialog child view.</param>
        void InitializeChildView(IDialogChildView dialogChildView);

        /// <summary>
        /// Sets the dialog id.
        /// </summary>
        /// <param name="dialogId">The dialog id.</param>
        void SetDialogId(string dialogId);
    }
}
