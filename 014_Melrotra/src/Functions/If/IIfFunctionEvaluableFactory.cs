/*
 * Factory whose one method returns the If evaluable as an IFunction.
 */
namespace Melrotra.Functions.If
{
    public interface IIfFunctionEvaluableFactory
    {
        IFunction GetIfEvaluable();
    }
}
