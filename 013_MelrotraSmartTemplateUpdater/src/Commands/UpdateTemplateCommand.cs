namespace Melrotra.SmartTemplateUpdater.Commands
{
    using System;

    /// <summary>
    /// The update template command.
    /// </summary>
    public class UpdateTemplateCommand : IUpdateTemplateCommand
    {
        /// <summary>
        /// Determines whether this command can be used.
        /// </summary>
        private bool canExecute = true;

        /// <summary>
        /// The CanExecuteChanged event
        /// </summary>
        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// The clicked event of the command
        /// </summary>
        public event EventHandler ExecuteCommand;

        #region ICommand Members

        /// <summary>
        /// Defines the method that determines whether the command can execute in its current state.
        /// </summary>
        /// <param name="parameter">Data used by the command.  If the command does not require data to be passed, this object can be set to a null reference</param>
        /// <returns>
        /// true if this command can be executed; otherwise, false.
        /// </returns>
        public bool CanExecute(object parameter)
        {
            // Returns the stored flag. It is true from construction until RaiseCanExecuteChanged
            // passes false.
            return this.canExecute;
        }

        /// <summary>
        /// Defines the method to be called when the command is invoked.
        /// </summary>
        /// <param name="parameter">Data used by the command.  If the command does not require data to be passed, this object can be set to a null reference</param>
        public void Execute(object parameter)
        {
            // The event has no default delegate, so it is null until someone subscribes.
            if (this.ExecuteCommand != null)
            {
                // The sender is null rather than this command, so handlers must not rely on the
                // sender.
                this.ExecuteCommand(null, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Raise CanExecuteChanged event when CanExecute changed.
        /// </summary>
        /// <param name="canExecute">If set to <c>true</c> command can be executed.</param>
        private void RaiseCanExecuteChanged(bool canExecute)
        {
            // Stored before raising, so listeners that query CanExecute see the new value.
            this.canExecute = canExecute;

            // Null while no control has attached to the command.
            if (this.CanExecuteChanged != null)
            {
                this.CanExecuteChanged(this, EventArgs.Empty);
            }
        }

        #endregion
    }
}
