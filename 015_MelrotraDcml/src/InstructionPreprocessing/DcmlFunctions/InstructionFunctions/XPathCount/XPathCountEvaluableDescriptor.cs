/*
 * Declares the function name XPathCount with a single one-parameter signature, so the grammar
 * accepts only the form XPathCount(x). CreateDocumentFunction hands back the evaluable obtained
 * from the injected factory on each call.
 */
using System.Collections.Generic;

using Melrotra.Functions;
using Melrotra.Functions.DcmlFunctions;

namespace Melrotra.Dcml.InstructionPreprocessing.DcmlFunctions.InstructionFunctions.XPathCount
{
    public class XPathCountEvaluableDescriptor : FunctionDescriptorWithArguments<IEvaluable>, IDcmlFunctionDescriptor
    {
        private readonly IXPathCountEvaluableFactory evaluableFactory;

        public XPathCountEvaluableDescriptor(IXPathCountEvaluableFactory evaluableFactory)
        {
            this.evaluableFactory = evaluableFactory;
        }

        public string Name => "XPathCount";

        public IEnumerable<int> ParametersPerSignature => new[] { 1 };

        protected override IFunction CreateDocumentFunction()
        {
            return evaluableFactory.GetXPathCountEvaluable();
        }
    }
}
