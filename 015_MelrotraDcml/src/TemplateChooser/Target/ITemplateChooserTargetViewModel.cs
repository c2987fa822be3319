using System;
using System.Collections.Generic;
using System.Windows.Input;
using Appccelerate.Events;

namespace Melrotra.Dcml.TemplateChooser.Target
{
    /// <summary>
    ///     Contains the fields for the target view.
    /// </summary>
    /// <seealso cref="ITemplateChooserItemViewModel" />
    public interface ITemplateChooserTargetViewModel
    {
        /// <summary>
        /// Occurs when selected item is changed.
        /// </summary>
        event EventHandler SelectedItemChanged;

        /// <summary>
        /// Gets the template containers.
        /// </summary>
        /// <value>
        /// The template containers.
        /// </value>
        IList<ITemplateChooserItemViewModel> TemplateContainers { get; }

        /// <summary>
        /// Gets or sets the selected item.
        /// </summary>
        /// <value>
        /// The selected item.
        /// </value>
        ITemplateChooserItemViewModel SelectedItem { get; set; }

        /// <summary>
        /// Gets or sets the move up command.
        /// </summary>
        /// <value>
        /// The move up command.
        /// </value>
        ICommand MoveUpCommand { get; set; }

        /// <summary>
        /// Gets or sets the move down command.
        /// </summary>
        /// <value>
        /// The move down command.
        /// </value>
        ICommand MoveDownCommand { get; set; }

        /// <summary>
        /// Gets or sets the remove template command.
        /// </summary>
        /// <value>
        /// The remove template command.
        /// </value>
        ICommand RemoveTemplateCommand { get; set; }

        /// <summary>
        /// Called when [selected item changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        void HandleSelectedItemChanged(object sender, EventArgs<ITemplateChooserItemViewModel> e);
    }
}
