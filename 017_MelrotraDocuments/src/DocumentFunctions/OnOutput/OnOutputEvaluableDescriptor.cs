/*
 * Describes the OnOutput document function, which has no aliases and accepts zero or one argument.
 * Aliases yields an empty sequence rather than null. The CreateDocumentFunction override gets its
 * evaluable from the injected IOnOutputStateEvaluableFactory.
 */
using System.Collections.Generic;
using System.Linq;
using Melrotra.Functions;

namespace Melrotra.Documents.DocumentFunctions.OnOutput
{
    public class OnOutputEvaluableDescriptor : FunctionDescriptorWithArguments<IEvaluable>, IFunctionDescriptor
    {
        private readonly IOnOutputStateEvaluableFactory factory;

        public OnOutputEvaluableDescriptor(IOnOutputStateEvaluableFactory factory)
        {
            this.factory = factory;
        }

        public string Name => "OnOutput";

        public IEnumerable<string> Aliases => Enumerable.Empty<string>();

        public IEnumerable<int> ParametersPerSignature
        {
            get { return new[] {0, 1}; }
        }

        protected override IFunction CreateDocumentFunction()
        {
            return factory.GetOnOutputEvaluable();
        }
    }
}
