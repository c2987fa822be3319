/*
 * Extends IDescriptor with the name of a variadic function.
 */
namespace Melrotra.Functions.VariadicFunctions
{
    public interface IVariadicFunctionDescriptor : IDescriptor
    {
        string Name { get; }
    }
}
