/*
 * Describes the function named CustomDocumentProperty, which has no aliases and one signature
 * taking one argument. When the base class needs a function instance, this class gets the
 * evaluable from the injected factory.
 */
namespace Melrotra.Documents.DocumentFunctions.CustomDocumentProperty
{
    using global::Melrotra.Functions;
    using System.Collections.Generic;
    using System.Linq;

    public class CustomDocumentPropertyEvaluableDescriptor : FunctionDescriptorWithArguments<IEvaluable>, IFunctionDescriptor
    {
        private readonly ICustomDocumentPropertyEvaluableFactory evaluableFactory;

        public CustomDocumentPropertyEvaluableDescriptor(ICustomDocumentPropertyEvaluableFactory evaluableFactory)
        {
            this.evaluableFactory = evaluableFactory;
        }

        public string Name
        {
            get
            {
                return "CustomDocumentProperty";
            }
        }

        public IEnumerable<string> Aliases
        {
            get
            {
                return Enumerable.Empty<string>();
            }
        }

        public IEnumerable<int> ParametersPerSignature
        {
            get
            {
                // Each entry is the parameter count of one accepted signature, so this single
                // entry allows only one argument.
                return new[] { 1 };
            }
        }

        protected override IFunction CreateDocumentFunction()
        {
            // This is the base class's override point. How the instance is built, and whether it
            // is shared, depends on the factory's binding.
            return evaluableFactory.GetCustomDocumentPropertyEvaluable();
        }
    }
}
