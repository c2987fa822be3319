using System;

namespace Melrotra.Dcml.TemplateChooser
{
    /// <summary>
    ///     Interface for the template chooser dialog
    /// </summary>
    public interface ITemplateChooserDialogView : IDialogChildView
    {
        /// <summary>
        ///     Occurs when search box Enter button is pressed, as refferring to the Search box in TemplateChooser
        /// </summary>
        event EventHandler SearchBoxEnterPressed;

        /// <summary>
        ///     Occurs when search box Cancel button is pressed, as refferring to the Search box in TemplateChooser
        /// </summary>
        event EventHandler SearchBoxCancelPressed;

        /// <summary>
        ///     Occurs when target tree view item is double clicked
        /// </summary>
        event EventHandler HandleTemplateChooserTargetTreeViewItemDoubleClicked;

        /// <summary>
        ///     Gets or sets whether a key is handled on the template chooser
        /// </summary>
        bool IsKeyPressHandling { get; set; }

        /// <summary>
        ///     Initializes the UserControl for the view.
        /// </summary>
        /// <param name="templateChooserDialogViewModel">Model providing data/fields to the view</param>
        void Initialize(ITemplateChooserDialogViewModel templateChooserDialogViewModel);

        /// <summary>
        ///     Raises the ok button pressed event. Forwarded by MVP.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Arguments of the event.</param>
        void RaiseOkButtonPressed(object sender, EventArgs e);
    }
}
