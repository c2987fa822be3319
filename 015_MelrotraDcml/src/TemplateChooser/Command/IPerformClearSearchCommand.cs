using System;
using System.Windows.Input;

namespace Melrotra.Dcml.TemplateChooser.Command
{
    /// <summary>
    /// Provide the ability to clear the search perform by the text box (TexBoxSearch) and its associated controls
    /// </summary>
    public interface IPerformClearSearchCommand : ICommand
    {
        /// <summary>
        /// Handles the search box enter pressed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        void HandleSearchBoxEnterPressed(object sender, EventArgs e);

        /// <summary>
        /// Handles the search box cancel pressed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        void HandleSearchBoxCancelPressed(object sender, EventArgs e);
    }
}
