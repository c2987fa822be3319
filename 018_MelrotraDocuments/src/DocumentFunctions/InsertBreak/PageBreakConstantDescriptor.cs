/*
 * Exposes the constant named PageBreak. Create ignores the parse node and returns a new
 * PageBreakConstant from the factory on every call.
 */
using Irony.Parsing;
using Melrotra.Functions;

namespace Melrotra.Documents.DocumentFunctions.InsertBreak
{
    public class PageBreakConstantDescriptor : IConstantDescriptor
    {
        private readonly IPageBreakConstantEvaluableFactory evaluableFactory;

        public PageBreakConstantDescriptor(IPageBreakConstantEvaluableFactory evaluableFactory)
        {
            this.evaluableFactory = evaluableFactory;
        }

        public string Name
        {
            get { return "PageBreak"; } 
        }
        
        public IFunction Create(ParseTreeNode parseNode)
        {
            return evaluableFactory.GetPageBreakConstant();
        }
    }
}
