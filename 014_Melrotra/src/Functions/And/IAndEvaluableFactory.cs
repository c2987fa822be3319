/*
 * Factory contract that yields the IFunction used for the And evaluable.
 */
namespace Melrotra.Functions.And
{
    public interface IAndEvaluableFactory
    {
        IFunction GetAndEvaluable();
    }
}
