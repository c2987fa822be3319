/*
 * Collects the messages of one resolution run in two lists, one for errors and one for plain
 * messages, and publishes them as a single text. Callers clear the model, add messages and then
 * call DisplayMessages. Adding alone raises nothing, so listeners see new text only after
 * DisplayMessages or CleanAllMessages fires Changed. Errors also arrive from the event broker when
 * a shortcut cannot be resolved.
 */
namespace Melrotra.DcmlFormulaResolver.Messages
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Appccelerate.EventBroker;
    using Appccelerate.EventBroker.Handlers;
    using Appccelerate.Events;

    public class MessageModel
    {
        private readonly List<string> errorMessages = new List<string>();
        private readonly List<string> messages = new List<string>();
        /// <summary>
        /// Starting with an empty handler keeps the field from being null, so raising Changed needs
        /// no null check even when nothing has subscribed.
        /// </summary>
        private EventHandler changedHandler = (sender, args) => { };

        public MessageModel()
        {
            this.SourceText = string.Empty;
        }

        public virtual event EventHandler Changed
        {
            // Lock-free subscribe: the handler is combined with the current delegate and published
            // with CompareExchange. If another thread swapped the field in between, the returned
            // value differs from the assumption and the loop retries with the newer delegate.
            add
            {
                var original = this.changedHandler;
                EventHandler assumption;
                do
                {
                    assumption = original;
                    var result = (EventHandler)Delegate.Combine(assumption, value);
                    original = System.Threading.Interlocked.CompareExchange(ref this.changedHandler, result, assumption);
                }
                while (original != assumption);
            }

            remove
            {
                var original = this.changedHandler;
                EventHandler assumption;
                do
                {
                    assumption = original;
                    var result = (EventHandler)Delegate.Remove(assumption, value);
                    original = System.Threading.Interlocked.CompareExchange(ref this.changedHandler, result, assumption);
                }
                while (original != assumption);
            }
        }

        public virtual bool HasError
        {
            get { return this.errorMessages.Any(); }
        }

        public virtual string SourceText { get; private set; }

        /// <summary>
        /// OnPublisher runs this handler synchronously on the thread that fires the topic.
        /// </summary>
        [EventSubscription("topic://FallbackEventOccurred", typeof(OnPublisher))]
        public virtual void HandleFallbackEvent(object sender, EventArgs<string> argument)
        {
            this.AddErrorMessage("Could not resolve shortcut " + argument.Value);
        }

        public virtual void AddErrorMessage(string errorMessage)
        {
            this.errorMessages.Add(errorMessage);
        }

        public virtual void AddMessage(string message)
        {
            this.messages.Add(message);
        }

        public virtual void DisplayMessages()
        {
            // Errors take precedence. With errors ["x", "y"] and messages ["done"], SourceText
            // becomes "x" and "y" on two lines and "done" is hidden. With both lists empty it
            // becomes empty. The lists are not cleared here.
            var messagesToDisplay = this.HasError ? this.errorMessages : this.messages;

            this.SourceText = string.Join(Environment.NewLine, messagesToDisplay);

            this.changedHandler(this, EventArgs.Empty);
        }

        public virtual void CleanAllMessages()
        {
            this.errorMessages.Clear();
            this.messages.Clear();
            this.SourceText = string.Empty;
            
            this.changedHandler(this, EventArgs.Empty);
        }
    }
}
