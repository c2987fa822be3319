/*
 * Passes DocumentState.New and the function name OnNew, along with the injected factory, to the
 * shared document-state descriptor.
 */
namespace Melrotra.Documents.DocumentFunctions.OnNew
{
    using global::Melrotra.Documents.DataEndpoints.Mappings;

    public class OnNewEvaluableDescriptor : DocumentStateEvaluableDescriptor
    {
        public OnNewEvaluableDescriptor(IDocumentStateEvaluableFactory factory)
            : base(factory, DocumentState.New, "OnNew")
        {
        }
    }
}
