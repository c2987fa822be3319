using System;
using System.Windows.Input;
using Appccelerate.Events;

namespace Melrotra.Dcml.TemplateChooser.Command
{
    /// <summary>
    ///     Definition of the add to QuickAccess command, that can be used for binding.
    /// </summary>
    public interface IAddToQuickAccessCommand : ICommand
    {
        /// <summary>
        ///     Called when the add to QuickAccess command has been executed.
        /// </summary>
        event EventHandler<EventArgs<ITemplateChooserItemViewModel>> HandleExecuted;
    }
}
