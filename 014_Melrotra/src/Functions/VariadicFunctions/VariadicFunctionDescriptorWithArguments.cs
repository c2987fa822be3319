/*
 * Builds a variadic function from a parse node. Arguments come from the first child's children
 * rather than from direct children, and a node without children yields a function with no
 * arguments.
 */
using Irony.Parsing;
using System.Linq;

namespace Melrotra.Functions.VariadicFunctions
{
    public abstract class VariadicFunctionDescriptorWithArguments
    {
        public IFunction Create(ParseTreeNode parseNode)
        {
            var documentFunction = CreateDocumentFunction();
            if (parseNode.ChildNodes.Any())
            {
                parseNode.ChildNodes.First().ChildNodes.Select(item => (IEvaluable) item.AstNode)
                    .ToList().ForEach(documentFunction.AddArgument);
            }

            return documentFunction;
        }

        protected abstract IFunction CreateDocumentFunction();
    }
}
