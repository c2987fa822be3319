namespace Melrotra.SmartTemplateUpdater.Messages
{
    using Caliburn.Micro;

    /// <summary>
    /// The view model for the IMessagesView
    /// </summary>
    public class MessagesViewModel : PropertyChangedBase
    {
        /// <summary>
        /// The messages host model.
        /// </summary>
        private readonly MessagesHostModel messageHostModel;

        /// <summary>
        /// Initializes a new instance of the <see cref="MessagesViewModel"/> class.
        /// </summary>
        /// <param name="messageHostModel">The message host model.</param>
        public MessagesViewModel(MessagesHostModel messageHostModel)
        {
            this.messageHostModel = messageHostModel;
            // Until the model first raises Changed, Message stays null here, even though the model
            // itself starts with an empty string.
            this.messageHostModel.Changed += (sender, args) =>
            {
                this.Message = this.messageHostModel.Message;
                // Message has a private auto setter that raises nothing, so the change must be
                // announced here for bindings to refresh.
                this.NotifyOfPropertyChange(() => this.Message);
            };
        }

        /// <summary>
        /// Gets the message.
        /// </summary>
        /// <value>The message.</value>
        public virtual string Message { get; private set; }
    }
}
