/*
 * Supplies a document state function that compares against the given document state.
 */
using Melrotra.Documents.DataEndpoints.Mappings;
using Melrotra.Functions;

namespace Melrotra.Documents.DocumentFunctions
{
    public interface IDocumentStateEvaluableFactory
    {
        IFunction GetDocumentStateEvaluable(DocumentState compareDocumentState);
    }
}
