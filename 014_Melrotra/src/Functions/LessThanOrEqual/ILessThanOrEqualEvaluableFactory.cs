/*
 * Factory that returns the less-than-or-equal operator as an IFunction.
 */
namespace Melrotra.Functions.LessThanOrEqual
{
    public interface ILessThanOrEqualEvaluableFactory
    {
        IFunction GetLessThanOrEqualOperator();
    }
}
