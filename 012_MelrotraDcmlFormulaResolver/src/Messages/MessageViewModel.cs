/*
 * Exposes the shared MessageModel to the message panel. Each Changed event copies the model's text
 * and error flag into this class's own properties and raises change notification for both, so the
 * view shows the last displayed state.
 */
namespace Melrotra.DcmlFormulaResolver.Messages
{
    using System;

    using Caliburn.Micro;

    public class MessageViewModel : PropertyChangedBase
    {
        private readonly MessageModel messageModel;

        public MessageViewModel(MessageModel messageModel)
        {
            this.messageModel = messageModel;
            this.messageModel.Changed += this.HandleModelChanged;
        }

        public virtual string Message { get; private set; }

        public virtual bool HasError { get; private set; }

        private void HandleModelChanged(object sender, EventArgs args)
        {
            this.Message = this.messageModel.SourceText;
            this.HasError = this.messageModel.HasError;

            this.NotifyOfPropertyChange(() => this.Message);
            this.NotifyOfPropertyChange(() => this.HasError);
        }
    }
}
