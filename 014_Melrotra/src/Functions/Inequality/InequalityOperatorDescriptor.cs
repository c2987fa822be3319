/*
 * Registers the "<>" binary operator. The inherited Create gets the function from
 * GetInequalityOperator on the injected factory, then adds the parse node's children to it in
 * order as left and right operands.
 */
using Melrotra.Functions.Operators;

namespace Melrotra.Functions.Inequality
{
    public class InequalityOperatorDescriptor : FunctionDescriptorWithArguments<IEvaluable>, IBinaryOperatorDescriptor
    {
        private readonly IInequalityEvaluableFactory evaluableFactory;

        public InequalityOperatorDescriptor(IInequalityEvaluableFactory evaluableFactory)
        {
            this.evaluableFactory = evaluableFactory;
        }

        public string Operator => "<>";

        protected override IFunction CreateDocumentFunction()
        {
            return evaluableFactory.GetInequalityOperator();
        }
    }
}
