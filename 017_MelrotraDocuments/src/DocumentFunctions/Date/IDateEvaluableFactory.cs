/*
 * A factory whose single method returns the IFunction for date values.
 */
using Melrotra.Functions;

namespace Melrotra.Documents.DocumentFunctions.Date
{
    public interface IDateEvaluableFactory
    {
        IFunction GetDateValueEvaluable();
    }
}
