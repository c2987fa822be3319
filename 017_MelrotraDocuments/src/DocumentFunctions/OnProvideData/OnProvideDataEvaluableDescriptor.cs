/*
 * Passes DocumentState.ProvideData and the function name OnProvideData, along with the injected
 * factory, to the shared document-state descriptor base.
 */
namespace Melrotra.Documents.DocumentFunctions.OnProvideData
{
    using global::Melrotra.Documents.DataEndpoints.Mappings;

    public class OnProvideDataEvaluableDescriptor : DocumentStateEvaluableDescriptor
    {
        public OnProvideDataEvaluableDescriptor(IDocumentStateEvaluableFactory factory)
            : base(factory, DocumentState.ProvideData, "OnProvideData")
        {
        }
    }
}
