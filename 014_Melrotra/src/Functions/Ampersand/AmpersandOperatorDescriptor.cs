/*
 * Describes the binary operator written "&" and creates its function instances through the
 * injected factory.
 */
using Melrotra.Functions.Operators;

namespace Melrotra.Functions.Ampersand
{
    public class AmpersandOperatorDescriptor : FunctionDescriptorWithArguments<IEvaluable>, IBinaryOperatorDescriptor
    {
        private readonly IAmpersandEvaluableFactory evaluableFactory;

        public AmpersandOperatorDescriptor(IAmpersandEvaluableFactory evaluableFactory)
        {
            this.evaluableFactory = evaluableFactory;
        }

        /// <summary>
        /// This is the symbol that identifies this operator in expressions.
        /// </summary>
        public string Operator => "&";

        /// <summary>
        /// Each call asks the factory, whose binding is transient, so each call gets a separate
        /// AmpersandOperator.
        /// </summary>
        protected override IFunction CreateDocumentFunction()
        {
            return evaluableFactory.GetAmpersandOperator();
        }
    }
}
