/*
 * Describes the MasterProperty function, also reachable as GetMasterPropertyValue, which takes
 * exactly two arguments. The inherited Create fills the evaluable from the injected factory with
 * the parse node's children in order: name first, field second.
 */
using System.Collections.Generic;

namespace Melrotra.Functions.MasterProperty
{
    public class MasterPropertyEvaluableDescriptor : FunctionDescriptorWithArguments<IEvaluable>, IFunctionDescriptor
    {
        private readonly IMasterPropertyEvaluableFactory evaluableFactory;

        public MasterPropertyEvaluableDescriptor(IMasterPropertyEvaluableFactory evaluableFactory)
        {
            this.evaluableFactory = evaluableFactory;
        }

        public string Name => "MasterProperty";
        public IEnumerable<string> Aliases => new[] { "GetMasterPropertyValue" };
        public IEnumerable<int> ParametersPerSignature => new[] { 2 };

        protected override IFunction CreateDocumentFunction()
        {
            return evaluableFactory.GetMasterPropertyValueEvaluable();
        }
    }
}
