/*
 * Applies one function at its insertion point. The statement text is parsed anew on every call,
 * and the resulting applicable, or the fallback for an unparsable statement, acts on the insertion
 * node.
 */
using Melrotra.Documents.ContentDocumentFunctions;

namespace Melrotra.Documents.DocumentFunctions.Applicables
{
    public class DocumentFunctionApplier
    {
        private readonly ApplicableDocumentFunctionParser parser;

        public DocumentFunctionApplier(ApplicableDocumentFunctionParser parser)
        {
            this.parser = parser;
        }

        public virtual void Apply(FunctionWithInsertionPosition functionWithInsertionPosition)
        {
            parser.Parse(functionWithInsertionPosition.Function).ApplyAt(functionWithInsertionPosition.InsertionPosition);
        }
    }
}
