/*
 * Empty class with no members, state or behaviour of its own.
 */
namespace Melrotra.Functions.VariadicFunctions
{
    public class DummyAstNode
    {
    }
}
