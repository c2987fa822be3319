/*
 * Factory that returns the less-than operator as an IFunction.
 */
namespace Melrotra.Functions.LessThan
{
    public interface ILessThanEvaluableFactory
    {
        IFunction GetLessThanOperator();
    }
}
