/*
 * Base for view models that log service responses. A subclass supplies its model, each new message
 * is time-stamped and placed at the top of the model's list, and the combined text is rebuilt on
 * every read.
 */
namespace Melrotra.EdcServer.TestClient.ServiceClient
{
    using System;
    using System.Collections.ObjectModel;

    using Caliburn.Micro;

    public abstract class ServiceClientViewModelBase : PropertyChangedBase
    {
        protected abstract ServiceClientModelBase ServiceClientModel { get; }

        public string ResponseAsOneText
        {
            get
            {
                return TextOutputFormatter.FormatTextPartsAsOneText(this.ServiceClientModel.Responses);
            }
        }

        protected void AddFormattedMessageToResponses(string message)
        {
            // For example, a message "OK" at 14:05:09 becomes "14:05:09  OK", with the time format
            // taken from the current culture. Inserting at index 0 keeps the newest entry first,
            // and the cast requires Responses to hold a Collection<string>.
            var formattedResponse = DateTime.Now.ToLongTimeString() + "  " + message;

            ((Collection<string>)this.ServiceClientModel.Responses).Insert(0, formattedResponse);

            // The text is derived rather than stored, so bound views re-read it only after this
            // notification.
            this.NotifyOfPropertyChange(() => this.ResponseAsOneText);
        }
    }
}
