using System;
using System.Windows.Input;

namespace Melrotra.Dcml.TemplateChooser.Command
{
    /// <summary>
    /// Contract for the clear cache command. View can bind to this command
    /// to display a button, which when pressed will trigger the clearing
    /// of the predetermined image cache.
    /// </summary>
    public interface IClearCacheCommand : ICommand
    {
        /// <summary>
        /// Occurs when the execution of this notification missing images command should be executed.
        /// </summary>
        event EventHandler CacheCleared;
    }
}
