/*
 * Factory whose Create returns a new ITransformer from the container.
 */
namespace Melrotra.DcmlTransformer.Transforming
{
    public interface IDcmlTransformerFactory
    {
        ITransformer Create();
    }
}
