/*
 * Builds an IFunction from a single Irony parse tree node.
 */
using Irony.Parsing;

namespace Melrotra.Functions
{
    public interface IDescriptor
    {
        IFunction Create(ParseTreeNode parseNode);
    }
}
