/*
 * Supplies the function that evaluates the document view.
 */
using Melrotra.Functions;

namespace Melrotra.Documents.DocumentFunctions.View
{
    public interface IViewEvaluableFactory
    {
        IFunction GetViewEvaluable();
    }
}
