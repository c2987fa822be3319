/*
 * Registers the "<" binary operator. The inherited Create gets the function from
 * GetLessThanOperator on the injected factory, then adds the parse node's children as its operands
 * in order.
 */
using Melrotra.Functions.Operators;

namespace Melrotra.Functions.LessThan
{
    public class LessThanOperatorDescriptor : FunctionDescriptorWithArguments<IEvaluable>, IBinaryOperatorDescriptor
    {
        private readonly ILessThanEvaluableFactory evaluableFactory;

        public LessThanOperatorDescriptor(ILessThanEvaluableFactory evaluableFactory)
        {
            this.evaluableFactory = evaluableFactory;
        }

        public string Operator => "<";

        protected override IFunction CreateDocumentFunction()
        {
            return evaluableFactory.GetLessThanOperator();
        }
    }
}
