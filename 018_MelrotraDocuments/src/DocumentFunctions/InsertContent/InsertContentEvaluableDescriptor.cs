/*
 * Describes the evaluable InsertContent function: its name, no aliases, and two signatures, either
 * the identifier alone or the identifier plus a language. Each instance is created by the injected
 * factory.
 */
using System.Collections.Generic;
using System.Linq;
using Melrotra.Functions;

namespace Melrotra.Documents.DocumentFunctions.InsertContent
{
    public class InsertContentEvaluableDescriptor : FunctionDescriptorWithArguments<IEvaluable>, IFunctionDescriptor
    {
        private readonly IInsertContentEvaluableFactory evaluableFactory;

        public InsertContentEvaluableDescriptor(IInsertContentEvaluableFactory evaluableFactory)
        {
            this.evaluableFactory = evaluableFactory;
        }

        public string Name
        {
            get { return "InsertContent"; }
        }

        public IEnumerable<string> Aliases
        {
            get { return Enumerable.Empty<string>(); }
        }
        
        public IEnumerable<int> ParametersPerSignature
        {
            // With one argument, InsertContentEvaluable takes the language from the language
            // context.
            get { return new[] {1, 2}; }
        }
        
        protected override IFunction CreateDocumentFunction()
        {
            return evaluableFactory.GetInsertContentEvaluable();
        }
    }
}
