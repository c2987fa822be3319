namespace Melrotra.SmartTemplateUpdater.Commands
{
    using System.Windows.Input;

    /// <summary>
    /// The interface of the open folder command.
    /// </summary>
    public interface IOpenFolderCommand : ICommand
    {
        /// <summary>
        /// Occurs when a command is executed
        /// </summary>
        event System.EventHandler ExecuteCommand;
    }
}
