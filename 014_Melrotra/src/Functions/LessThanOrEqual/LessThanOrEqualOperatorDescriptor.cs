/*
 * Registers the "<=" binary operator. The inherited Create asks GetLessThanOrEqualOperator on the
 * injected factory for the function, then appends each child of the parse node as an operand, the
 * first child being the left one.
 */
using Melrotra.Functions.Operators;

namespace Melrotra.Functions.LessThanOrEqual
{
    public class LessThanOrEqualOperatorDescriptor : FunctionDescriptorWithArguments<IEvaluable>, IBinaryOperatorDescriptor
    {
        private readonly ILessThanOrEqualEvaluableFactory evaluableFactory;

        public LessThanOrEqualOperatorDescriptor(ILessThanOrEqualEvaluableFactory evaluableFactory)
        {
            this.evaluableFactory = evaluableFactory;
        }

        public string Operator => "<=";

        protected override IFunction CreateDocumentFunction()
        {
            return evaluableFactory.GetLessThanOrEqualOperator();
        }
    }
}
