namespace Melrotra.SmartTemplateUpdater.FunctionButtons
{
    using System.Windows;

    using Caliburn.Micro;

    /// <summary>
    /// The view model for the IFunctionButtonsView
    /// </summary>
    public class FunctionButtonsViewModel : PropertyChangedBase
    {
        /// <summary>
        /// The function buttons host model.
        /// </summary>
        private readonly FunctionButtonsHostModel functionButtonsHostModel;

        /// <summary>
        /// Initializes a new instance of the <see cref="FunctionButtonsViewModel"/> class.
        /// </summary>
        /// <param name="functionButtonsHostModel">The function buttons host model.</param>
        public FunctionButtonsViewModel(FunctionButtonsHostModel functionButtonsHostModel)
        {
            // Starts idle, with Update enabled and Cancel disabled.
            this.IsUpdateEnabled = true;
            this.functionButtonsHostModel = functionButtonsHostModel;
            this.functionButtonsHostModel.Toggle += (sender, args) =>
            {
                this.IsUpdateEnabled = !this.IsUpdateEnabled;
                this.NotifyOfPropertyChange(() => this.IsUpdateEnabled);
                // IsCancelEnabled is derived and has no setter, so its change must be announced
                // here together with IsUpdateEnabled.
                this.NotifyOfPropertyChange(() => this.IsCancelEnabled);
            };
        }

        /// <summary>
        /// Gets a value indicating whether this instance is update enabled.
        /// </summary>
        public virtual bool IsUpdateEnabled { get; private set; }

        /// <summary>
        /// Gets a value indicating whether this instance is cancel enabled.
        /// </summary>
        public virtual bool IsCancelEnabled
        {
            // Always the opposite of IsUpdateEnabled, so exactly one of the two buttons is enabled
            // at a time.
            get { return !this.IsUpdateEnabled; }
        }

        /// <summary>
        /// Updates this instance.
        /// </summary>
        public virtual void Update()
        {
            // The default button is No, so pressing Enter does not start an update by accident.
            MessageBoxResult result = MessageBox.Show(
                MessagesResource.UPDATE_CONFIRMATION_QUESTION, 
                MessagesResource.UPDATE_CONFIRMATION_TITLE, 
                MessageBoxButton.YesNo, 
                MessageBoxImage.Question, 
                MessageBoxResult.No);

            // Any answer other than Yes leaves the host model untouched.
            if (result == MessageBoxResult.Yes)
            {
                this.functionButtonsHostModel.Update();
            }
        }

        /// <summary>
        /// Cancels this instance.
        /// </summary>
        public virtual void Cancel()
        {
            // Here the default button is Yes, so pressing Enter confirms the cancel.
            MessageBoxResult result = MessageBox.Show(
                MessagesResource.CANCEL_CONFIRMATION_QUESTION,
                MessagesResource.CANCEL_CONFIRMATION_TITLE,
                MessageBoxButton.YesNo,
                MessageBoxImage.Question,
                MessageBoxResult.Yes);

            if (result == MessageBoxResult.Yes)
            {
                this.functionButtonsHostModel.Cancel();
            }
        }
    }
}
