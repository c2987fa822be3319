namespace Melrotra.SmartTemplateUpdater.Commands
{
    using System.Windows.Input;

    /// <summary>
    /// The interface of the update template command.
    /// </summary>
    public interface IUpdateTemplateCommand : ICommand
    {
        /// <summary>
        /// Occurs when a command is executed
        /// </summary>
        event System.EventHandler ExecuteCommand;
    }
}
