using System;
using System.Collections.Generic;
using Appccelerate.Events;
using Melrotra.Solutions.SolutionParts.DataItems.ChooserRoots;
using Melrotra.Solutions.SolutionParts.QuickAccess;

namespace Melrotra.Dcml.TemplateChooser
{
    /// <summary>
    ///     Exposes the functionality of the template chooser dialog view
    /// </summary>
    public interface ITemplateChooserDialogPresenter : IDialogControlPresenter
    {
        /// <summary>
        ///     Is called when the child controls have determined if the underlying source contains items or not. This information
        ///     is relevant for other controls in the dialog in order for them to be able to display/hide certain controls.
        ///     The boolean passed is whether the query to populate the control with contained items has returned items or not.
        /// </summary>
        event EventHandler<EventArgs<bool>> RaiseControlHasChosenItemsChanged;

        /// <summary>
        ///     Called when a dialog result message should be updated.
        ///     The string passed is the message.
        /// </summary>
        event EventHandler<EventArgs<string>> RaiseUpdateDialogResult;

        /// <summary>
        ///     Initializes the view.
        /// </summary>
        /// <param name="chooserRoots">The chooser roots.</param>
        /// <param name="quickAccess">The QuickAccess </param>
        /// <param name="solutionName">The name of the solution.</param>
        /// <param name="title">The title.</param>
        /// <param name="text">The text.</param>
        /// <param name="addQuickAccessButtonCaption">Caption of the add to quick access button</param>
        /// <param name="removeQuickAccessButtonCaption">Caption of the remove from quick access button</param>
        /// <param name="addFavoritesButtonCaption">Caption of the add to favorites button</param>
        /// <param name="removeFavoritesButtonCaption">Caption of the remove from favorites button</param>
        /// <param name="itemsFilter">File extensions and ShortcutPaths to filter on, to be displayed by TemplateChooser</param>
        void Initialize(IEnumerable<ChooserRootDataItem> chooserRoots, IQuickAccess quickAccess, string solutionName, string title, string text, 
                        string addQuickAccessButtonCaption, string removeQuickAccessButtonCaption, string addFavoritesButtonCaption, string removeFavoritesButtonCaption, string[] itemsFilter);

        /// <summary>
        ///     Called when the 'choose template' button is clicked.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Arguments of the event.</param>
        void HandleChooseTemplate(object sender, EventArgs e);

        /// <summary>
        ///     Called when the 'Cancel' button is clicked.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Arguments of the event.</param>
        void HandleCancelForm(object sender, EventArgs e);
    }
}
