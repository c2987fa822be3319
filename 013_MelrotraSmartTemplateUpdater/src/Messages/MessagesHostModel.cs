namespace Melrotra.SmartTemplateUpdater.Messages
{
    using System;

    /// <summary>
    /// The class is the model of <see cref="IMessagesHost"/>.
    /// </summary>
    public class MessagesHostModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MessagesHostModel"/> class.
        /// </summary>
        public MessagesHostModel()
        {
            // Starts empty rather than null, so Message is never null before the first SetMessage
            // call.
            this.Message = string.Empty;
        }

        /// <summary>
        /// Gets the changed event.
        /// </summary>
        public virtual event EventHandler Changed = delegate { };

        /// <summary>
        /// Gets the message.
        /// </summary>
        public virtual string Message { get; private set; }

        /// <summary>
        /// Sets the message.
        /// </summary>
        /// <param name="message">The message.</param>
        public virtual void SetMessage(string message)
        {
            // Stored before the event is raised, so handlers reading Message get the new text.
            this.Message = message;

            // Changed starts with an empty delegate, so raising it needs no null check when nobody
            // has subscribed.
            this.Changed(this, EventArgs.Empty);
        }
    }
}
