/*
 * Describes the variadic Or function. The inherited Create gets the function from GetOrEvaluable
 * and fills it from the parse node's argument list, which may be empty.
 */
using Melrotra.Functions.VariadicFunctions;

namespace Melrotra.Functions.Or
{
    public class OrEvaluableDescriptor : VariadicFunctionDescriptorWithArguments, IVariadicFunctionDescriptor
    {
        private readonly IOrEvaluableFactory evaluableFactory;

        public OrEvaluableDescriptor(IOrEvaluableFactory evaluableFactory)
        {
            this.evaluableFactory = evaluableFactory;
        }

        public string Name => "Or";

        protected override IFunction CreateDocumentFunction()
        {
            return evaluableFactory.GetOrEvaluable();
        }
    }
}
