/*
 * Declares the function name XPathLoop with one three-parameter signature: id, XPath expression
 * and body. CreateDocumentFunction returns the evaluable from the injected factory, which the
 * descriptor uses to build each XPathLoop call.
 */
using System.Collections.Generic;

using Melrotra.Functions;
using Melrotra.Functions.DcmlFunctions;

namespace Melrotra.Dcml.InstructionPreprocessing.DcmlFunctions.InstructionFunctions.XPathLoops
{
    public class XPathLoopEvaluableDescriptor : FunctionDescriptorWithArguments<IEvaluable>, IDcmlFunctionDescriptor
    {
        private readonly IXPathLoopEvaluableFactory evaluableFactory;

        public XPathLoopEvaluableDescriptor(IXPathLoopEvaluableFactory evaluableFactory)
        {
            this.evaluableFactory = evaluableFactory;
        }

        public string Name => "XPathLoop";

        public IEnumerable<int> ParametersPerSignature => new[] { 3 };

        protected override IFunction CreateDocumentFunction()
        {
            return evaluableFactory.GetXPathLoopEvaluable();
        }
    }
}
