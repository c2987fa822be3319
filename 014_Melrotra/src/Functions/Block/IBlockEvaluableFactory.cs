/*
 * Factory contract that yields the IFunction used for the block evaluable.
 */
namespace Melrotra.Functions.Block
{
    public interface IBlockEvaluableFactory
    {
        IFunction GetBlockEvaluable();
    }
}
