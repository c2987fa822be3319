/*
 * Function contract that accepts its arguments one at a time as evaluables.
 */
namespace Melrotra.Functions
{
    public interface IFunction
    {
        void AddArgument(IEvaluable argument);
    }
}
