/*
 * Evaluates to the text "true" when the document state held by a runtime container dependency
 * equals the state supplied at construction, and to "false" otherwise.
 */
using Melrotra.Documents.DataEndpoints.Mappings;
using Melrotra.Functions;

namespace Melrotra.Documents.DocumentFunctions
{
    public class DocumentStateEvaluable : Function, IEvaluable
    {
        private readonly RuntimeContainerDependency<DocumentState> documentState;
        private readonly DocumentState compareDocumentState;

        public DocumentStateEvaluable(
            RuntimeContainerDependency<DocumentState> documentState,
            DocumentState compareDocumentState)
        {
            this.documentState = documentState;
            this.compareDocumentState = compareDocumentState;
        }

        public string Evaluate()
        {
            // The cast gets the DocumentState from the wrapping dependency. The result is
            // lowercase text, not a bool.
            if ((DocumentState)documentState != compareDocumentState)
                return "false";
            return "true";
        }
    }
}
