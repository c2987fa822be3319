/*
 * Describes InsertBreak to the evaluator: its name, no aliases, a single signature with one
 * argument, and a new InsertBreakEvaluable from the injected factory each time one is created.
 */
using System.Collections.Generic;
using System.Linq;
using Melrotra.Functions;

namespace Melrotra.Documents.DocumentFunctions.InsertBreak
{
    public class InsertBreakEvaluableDescriptor : FunctionDescriptorWithArguments<IEvaluable>, IFunctionDescriptor
    {
        private readonly IInsertBreakEvaluableFactory evaluableFactory;

        public InsertBreakEvaluableDescriptor(IInsertBreakEvaluableFactory evaluableFactory)
        {
            this.evaluableFactory = evaluableFactory;
        }

        public string Name
        {
            get { return "InsertBreak"; }
        }

        public IEnumerable<string> Aliases
        {
            get { return Enumerable.Empty<string>(); }
        }

        public IEnumerable<int> ParametersPerSignature
        {
            // Each entry is an accepted argument count. InsertBreak has only one, which carries
            // the break type.
            get { return new[] {1}; }
        }

        protected override IFunction CreateDocumentFunction()
        {
            return evaluableFactory.GetInsertBreakEvaluable();
        }
    }
}
