/*
 * Builds a function from a parse node: it gets an instance from the subclass, then adds each child
 * node's AstNode, cast to T, as an argument in child order.
 */
using Irony.Parsing;
using System.Linq;

namespace Melrotra.Functions
{
    public abstract class FunctionDescriptorWithArguments<T> where T : IEvaluable
    {
        public IFunction Create(ParseTreeNode parseNode)
        {
            var documentFunction = CreateDocumentFunction();
            parseNode.ChildNodes.Select(item => (T) item.AstNode).ToList().ForEach(item => documentFunction.AddArgument(item));

            return documentFunction;
        }

        protected abstract IFunction CreateDocumentFunction();
    }
}
