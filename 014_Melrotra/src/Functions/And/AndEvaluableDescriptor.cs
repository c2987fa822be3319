/*
 * Describes the variadic function named "And" and obtains a fresh AndEvaluable from the injected
 * factory whenever one is needed.
 */
using Melrotra.Functions.VariadicFunctions;

namespace Melrotra.Functions.And
{
    public class AndEvaluableDescriptor : VariadicFunctionDescriptorWithArguments, IVariadicFunctionDescriptor
    {
        private readonly IAndEvaluableFactory evaluableFactory;

        public AndEvaluableDescriptor(IAndEvaluableFactory evaluableFactory)
        {
            this.evaluableFactory = evaluableFactory;
        }

        /// <summary>
        /// This is the function name that callers must use to reach AndEvaluable.
        /// </summary>
        public string Name => "And";

        /// <summary>
        /// The binding is transient, so each call returns a separate instance.
        /// </summary>
        protected override IFunction CreateDocumentFunction()
        {
            return evaluableFactory.GetAndEvaluable();
        }
    }
}
