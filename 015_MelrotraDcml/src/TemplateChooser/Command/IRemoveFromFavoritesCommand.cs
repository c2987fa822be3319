using System;
using System.Windows.Input;
using Appccelerate.Events;

namespace Melrotra.Dcml.TemplateChooser.Command
{
    /// <summary>
    ///     Definition of the remove from favorites command, that can be used for binding.
    /// </summary>
    public interface IRemoveFromFavoritesCommand : ICommand
    {
        /// <summary>
        ///     Called when the remove from favorites command has been executed. Contains the selected template container,
        ///     which the Favorites is sure to be filled with.
        /// </summary>
        event EventHandler<EventArgs<ITemplateChooserItemViewModel>> HandleExecuted;
    }
}
