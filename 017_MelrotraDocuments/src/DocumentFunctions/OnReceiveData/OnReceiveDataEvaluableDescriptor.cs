/*
 * Passes DocumentState.ReceiveData and the function name OnReceiveData, along with the injected
 * factory, to the shared document-state descriptor base.
 */
namespace Melrotra.Documents.DocumentFunctions.OnReceiveData
{
    using global::Melrotra.Documents.DataEndpoints.Mappings;

    public class OnReceiveDataEvaluableDescriptor : DocumentStateEvaluableDescriptor
    {
        public OnReceiveDataEvaluableDescriptor(IDocumentStateEvaluableFactory factory)
            : base(factory, DocumentState.ReceiveData, "OnReceiveData")
        {
        }
    }
}
