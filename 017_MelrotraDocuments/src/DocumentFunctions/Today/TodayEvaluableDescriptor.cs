/*
 * Describes the Today document function, also called GetTodayValue, declared with one- and
 * two-parameter signatures. TodayEvaluable uses only the first argument, as a format.
 * CreateDocumentFunction returns a new evaluable from the injected ITodayEvaluableFactory.
 */
using System.Collections.Generic;
using Melrotra.Functions;

namespace Melrotra.Documents.DocumentFunctions.Today
{
    public class TodayEvaluableDescriptor : FunctionDescriptorWithArguments<IEvaluable>, IFunctionDescriptor
    {
        private readonly ITodayEvaluableFactory evaluableFactory;

        public TodayEvaluableDescriptor(ITodayEvaluableFactory evaluableFactory)
        {
            this.evaluableFactory = evaluableFactory;
        }

        public string Name => "Today";

        public IEnumerable<string> Aliases => new[] {"GetTodayValue"};

        public IEnumerable<int> ParametersPerSignature
        {
            get { return new[] {1, 2}; }
        }

        protected override IFunction CreateDocumentFunction()
        {
            return evaluableFactory.GetTodayValueEvaluable();
        }
    }
}
