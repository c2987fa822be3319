/*
 * Declares the function name XPathValue with one single-parameter signature, so the grammar
 * accepts only XPathValue(x). CreateDocumentFunction obtains the evaluable from the injected
 * factory each time a call is built.
 */
using System.Collections.Generic;

using Melrotra.Functions;
using Melrotra.Functions.DcmlFunctions;

namespace Melrotra.Dcml.InstructionPreprocessing.DcmlFunctions.InstructionFunctions.XPathValues
{
    public class XPathValueEvaluableDescriptor : FunctionDescriptorWithArguments<IEvaluable>, IDcmlFunctionDescriptor
    {
        private readonly IXPathValueEvaluableFactory evaluableFactory;

        public XPathValueEvaluableDescriptor(IXPathValueEvaluableFactory evaluableFactory)
        {
            this.evaluableFactory = evaluableFactory;
        }

        public string Name => "XPathValue";

        public IEnumerable<int> ParametersPerSignature => new[] { 1 };

        protected override IFunction CreateDocumentFunction()
        {
            return evaluableFactory.GetXPathValueEvaluable();
        }
    }
}
