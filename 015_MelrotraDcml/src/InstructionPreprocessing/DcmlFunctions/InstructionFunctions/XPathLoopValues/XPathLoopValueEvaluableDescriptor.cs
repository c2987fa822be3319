/*
 * Declares the function name XPathLoopValue with one two-parameter signature, so the grammar
 * accepts XPathLoopValue(id, xpath) and nothing else. CreateDocumentFunction returns the evaluable
 * from the injected factory.
 */
using System.Collections.Generic;

using Melrotra.Functions;
using Melrotra.Functions.DcmlFunctions;

namespace Melrotra.Dcml.InstructionPreprocessing.DcmlFunctions.InstructionFunctions.XPathLoopValues
{
    public class XPathLoopValueEvaluableDescriptor : FunctionDescriptorWithArguments<IEvaluable>, IDcmlFunctionDescriptor
    {
        private readonly IXPathLoopValueEvaluableFactory evaluableFactory;

        public XPathLoopValueEvaluableDescriptor(IXPathLoopValueEvaluableFactory evaluableFactory)
        {
            this.evaluableFactory = evaluableFactory;
        }

        public string Name => "XPathLoopValue";

        /// <summary>
        /// Two parameters, matching the evaluable's indexes: loop id at 0, XPath at 1.
        /// </summary>
        public IEnumerable<int> ParametersPerSignature => new[] { 2 };

        protected override IFunction CreateDocumentFunction()
        {
            return evaluableFactory.GetXPathLoopValueEvaluable();
        }
    }
}
