/*
 * Describes the Value function, named Value with no aliases, which accepts one or two arguments
 * and gets each instance from the injected factory.
 */
using System.Collections.Generic;
using System.Linq;
using Melrotra.Functions;

namespace Melrotra.Documents.DocumentFunctions.Value
{
    public class ValueEvaluableDescriptor : FunctionDescriptorWithArguments<IEvaluable>, IFunctionDescriptor
    {
        private readonly IValueEvaluableFactory evaluableFactory;

        public ValueEvaluableDescriptor(IValueEvaluableFactory evaluableFactory)
        {
            this.evaluableFactory = evaluableFactory;
        }

        public string Name => "Value";

        public IEnumerable<string> Aliases => Enumerable.Empty<string>();

        public IEnumerable<int> ParametersPerSignature
        {
            get
            {
                // Two signatures, one with one parameter and one with two. A new list is built on
                // every get, so a caller that changes it does not affect later reads.
                return new List<int>
                       {
                           1,
                           2
                       };
            }
        }

        protected override IFunction CreateDocumentFunction()
        {
            return evaluableFactory.GetValueEvaluable();
        }
    }
}
