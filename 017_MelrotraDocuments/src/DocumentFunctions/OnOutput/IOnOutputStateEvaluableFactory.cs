/*
 * Supplies the function that evaluates the on-output state.
 */
using Melrotra.Functions;

namespace Melrotra.Documents.DocumentFunctions.OnOutput
{
    public interface IOnOutputStateEvaluableFactory
    {
        IFunction GetOnOutputEvaluable();
    }
}
