/*
 * Supplies the function that evaluates named context values.
 */
using Melrotra.Functions;

namespace Melrotra.Documents.DocumentFunctions.Value
{
    public interface IValueEvaluableFactory
    {
        IFunction GetValueEvaluable();
    }
}
