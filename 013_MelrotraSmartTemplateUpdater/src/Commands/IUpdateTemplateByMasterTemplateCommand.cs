namespace Melrotra.SmartTemplateUpdater.Commands
{
    using System.Windows.Input;

    /// <summary>
    /// The interface of the update template by master template command.
    /// </summary>
    public interface IUpdateTemplateByMasterTemplateCommand : ICommand
    {
        /// <summary>
        /// Occurs when a command is executed
        /// </summary>
        event System.EventHandler ExecuteCommand;
    }
}
