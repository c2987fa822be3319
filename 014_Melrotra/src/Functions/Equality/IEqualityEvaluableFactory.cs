/*
 * Factory contract that yields the IFunction used for the equality operator.
 */
namespace Melrotra.Functions.Equality
{
    public interface IEqualityEvaluableFactory
    {
        IFunction GetEqualityOperator();
    }
}
