namespace Melrotra.SmartTemplateUpdater.FunctionButtons
{
    using System;

    /// <summary>
    /// The model for the function buttons.
    /// </summary>
    public class FunctionButtonsHostModel
    {
        /// <summary>
        /// Gets the toggle event.
        /// </summary>
        public virtual event EventHandler Toggle = delegate { };

        /// <summary>
        /// Gets the update event.
        /// </summary>
        public virtual event EventHandler UpdateButtonClicked = delegate { };

        /// <summary>
        /// Gets the cancel event.
        /// </summary>
        public virtual event EventHandler CancelButtonClicked = delegate { };

        /// <summary>
        /// Toggles enabled state.
        /// </summary>
        public virtual void ToggleEnabledState()
        {
            // Only raises the event. The enabled state of Update and Cancel is held and flipped by
            // the view model.
            this.Toggle(this, EventArgs.Empty);
        }

        /// <summary>
        /// Executes the update event.
        /// </summary>
        public virtual void Update()
        {
            // Called only after the user answered Yes. The subscribers do the actual update work.
            this.UpdateButtonClicked(this, EventArgs.Empty);
        }

        /// <summary>
        /// Executes the cancel event.
        /// </summary>
        public virtual void Cancel()
        {
            // Called only after the user confirmed the cancel. The subscribers stop the running
            // work.
            this.CancelButtonClicked(this, EventArgs.Empty);
        }
    }
}
