/*
 * Factory that returns the greater-than operator as an IFunction.
 */
namespace Melrotra.Functions.GreaterThan
{
    public interface IGreaterThanEvaluableFactory
    {
        IFunction GetGreaterThanOperator();
    }
}
