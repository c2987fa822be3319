using System;
using System.Windows.Input;
using Appccelerate.Events;

namespace Melrotra.Dcml.TemplateChooser.Command
{
    /// <summary>
    ///     Definition of the remove from QuickAccess command, that can be used for binding.
    /// </summary>
    public interface IRemoveFromQuickAccessCommand : ICommand
    {
        /// <summary>
        ///     Called when the remove from QuickAccess command has been executed.
        /// </summary>
        event EventHandler<EventArgs<ITemplateChooserItemViewModel>> HandleExecuted;

        /// <summary>
        /// Called when the selected should be set to the first node.
        /// </summary>
        event EventHandler<EventArgs<ITemplateChooserItemViewModel>> ReselectItemEvent;
    }
}
