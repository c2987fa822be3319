/*
 * Extends IDescriptor with the operator string of a binary operator.
 */
namespace Melrotra.Functions.Operators
{
    public interface IBinaryOperatorDescriptor : IDescriptor
    {
        string Operator { get; }
    }
}
