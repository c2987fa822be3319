/*
 * Result panel. Whenever the shared document changes, it runs the resolver over the document with
 * the user settings and routes the resolver's message into the shared MessageModel. It then
 * exposes the resolved XML as colorized HTML in Data.
 */
namespace Melrotra.DcmlFormulaResolver.Result
{
    using System.Reflection;

    using Melrotra.DcmlFormulaResolver.Messages;
    using Melrotra.DcmlFormulaResolverCore;
    using Melrotra.DcmlFormulaResolverCore.Settings;

    using ColorCode;

    public class ResultViewModel : DocumentAwareViewModel
    {
        private readonly Resolver resolver;
        private readonly IUserSettings userSettings;
        private readonly MessageModel messageModel;

        public ResultViewModel(IDocumentProvider documentProvider, Resolver resolver, IUserSettings userSettings, MessageModel messageModel)
            : base(documentProvider)
        {
            this.resolver = resolver;
            this.userSettings = userSettings;
            this.messageModel = messageModel;
        }

        public virtual string Data { get; private set; }

        protected override void DocumentChanged()
        {
            this.Data = this.ResolveFormulas();

            this.NotifyOfPropertyChange(() => this.Data);
        }

        private string ResolveFormulas()
        {
            // Clearing first makes each run's messages replace those of the last run. Parse errors
            // the wrapper reports during ResolveFormulas land in the same model, so any of them,
            // or isError, makes DisplayMessages show only errors.
            this.messageModel.CleanAllMessages();

            // A null document is resolved as empty text.
            var document = this.Document ?? string.Empty;
            
            bool isError;
            string resolvedXml;

            var message = this.resolver.ResolveFormulas(document, this.userSettings, typeof(Resolver).Assembly, out isError, out resolvedXml);
            
            if (isError)
            {
                this.messageModel.AddErrorMessage(message);
            }
            else
            {
                this.messageModel.AddMessage(message);
            }

            this.messageModel.DisplayMessages();

            // ColorCode renders the XML as HTML markup.
            return new CodeColorizer().Colorize(resolvedXml, Languages.Xml);
        }
    }
}
