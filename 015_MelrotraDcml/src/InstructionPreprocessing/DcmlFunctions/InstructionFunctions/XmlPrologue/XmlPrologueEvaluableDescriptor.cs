/*
 * Describes the XmlPrologue function: its name, one signature with exactly one argument, and a
 * factory-made XmlPrologueEvaluable for each call.
 */
using System.Collections.Generic;
using Melrotra.Functions;
using Melrotra.Functions.DcmlFunctions;

namespace Melrotra.Dcml.InstructionPreprocessing.DcmlFunctions.InstructionFunctions.XmlPrologue
{
    public class XmlPrologueEvaluableDescriptor : FunctionDescriptorWithArguments<IEvaluable>, IDcmlFunctionDescriptor
    {
        private readonly IXmlPrologueEvaluableFactory evaluableFactory;
        
        public XmlPrologueEvaluableDescriptor(IXmlPrologueEvaluableFactory evaluableFactory)
        {
            this.evaluableFactory = evaluableFactory;
        }

        public string Name => "XmlPrologue";

        public IEnumerable<int> ParametersPerSignature => new[] { 1 };

        /// <summary>
        /// Each call returns a new evaluable from the injected factory.
        /// </summary>
        protected override IFunction CreateDocumentFunction()
        {
            return evaluableFactory.GetXmlPrologueEvaluable();
        }
    }
}
