/*
 * A factory whose single method returns the IFunction for today's value.
 */
using Melrotra.Functions;

namespace Melrotra.Documents.DocumentFunctions.Today
{
    public interface ITodayEvaluableFactory
    {
        IFunction GetTodayValueEvaluable();
    }
}
