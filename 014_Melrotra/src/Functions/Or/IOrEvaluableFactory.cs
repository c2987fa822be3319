/*
 * Factory whose one method returns the Or evaluable as an IFunction.
 */
namespace Melrotra.Functions.Or
{
    public interface IOrEvaluableFactory
    {
        IFunction GetOrEvaluable();
    }
}
