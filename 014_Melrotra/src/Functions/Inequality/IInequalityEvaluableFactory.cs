/*
 * Factory that returns the inequality operator as an IFunction.
 */
namespace Melrotra.Functions.Inequality
{
    public interface IInequalityEvaluableFactory
    {
        IFunction GetInequalityOperator();
    }
}
