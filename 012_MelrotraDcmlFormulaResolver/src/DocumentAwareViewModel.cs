/*
 * Base class for panels that follow the shared document. The constructor subscribes to the
 * provider's DocumentChanged event and forwards each notification to the abstract DocumentChanged,
 * where subclasses read the current text through Document.
 */
namespace Melrotra.DcmlFormulaResolver
{
    using Melrotra.DcmlFormulaResolverCore;

    using Caliburn.Micro;

    public abstract class DocumentAwareViewModel : PropertyChangedBase
    {
        private readonly IDocumentProvider documentProvider;

        protected DocumentAwareViewModel(IDocumentProvider documentProvider)
        {
            this.documentProvider = documentProvider;

            this.documentProvider.DocumentChanged += (sender, args) => this.DocumentChanged();
        }

        protected string Document
        {
            get
            {
                return this.documentProvider.Document;
            }
        }

        protected abstract void DocumentChanged();
    }
}
