using System;
using System.Windows.Input;
using Appccelerate.Events;

namespace Melrotra.Dcml.TemplateChooser.Command
{
    /// <summary>
    ///     Definition of the add to favorites command, that can be used for binding.
    /// </summary>
    public interface IAddToFavoritesCommand : ICommand
    {
        /// <summary>
        ///     Called when the add to favorites command has been executed. Contains the selected template container,
        ///     which the Favorites is sure to be filled with.
        /// </summary>
        event EventHandler<EventArgs<ITemplateChooserItemViewModel>> HandleExecuted;
    }
}
