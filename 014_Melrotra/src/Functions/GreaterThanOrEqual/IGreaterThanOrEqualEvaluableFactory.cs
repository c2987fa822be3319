/*
 * Factory that returns the greater-than-or-equal operator as an IFunction.
 */
namespace Melrotra.Functions.GreaterThanOrEqual
{
    public interface IGreaterThanOrEqualEvaluableFactory
    {
        IFunction GetGreaterThanOrEqualOperator();
    }
}
