namespace Melrotra.SmartTemplateUpdater.Commands
{
    using System.Windows.Input;

    /// <summary>
    /// The interface of the open template command.
    /// </summary>
    public interface IOpenTemplateCommand : ICommand
    {
        /// <summary>
        /// Occurs when a command is executed
        /// </summary>
        event System.EventHandler ExecuteCommand;
    }
}
