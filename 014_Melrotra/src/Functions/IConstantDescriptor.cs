/*
 * Descriptor for a named constant; it builds its IFunction through IDescriptor.Create.
 */
namespace Melrotra.Functions
{
    public interface IConstantDescriptor : IDescriptor
    {
        string Name { get; }
    }
}
