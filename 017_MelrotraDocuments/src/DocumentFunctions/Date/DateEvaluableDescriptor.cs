/*
 * Describes the Date document function, also called GetDateValue, with signatures of one or two
 * parameters. These match DateEvaluable's value and default arguments. The CreateDocumentFunction
 * override obtains a new evaluable from the injected IDateEvaluableFactory.
 */
using System.Collections.Generic;
using Melrotra.Functions;

namespace Melrotra.Documents.DocumentFunctions.Date
{
    public class DateEvaluableDescriptor : FunctionDescriptorWithArguments<IEvaluable>, IFunctionDescriptor
    {
        private readonly IDateEvaluableFactory evaluableFactory;

        public DateEvaluableDescriptor(IDateEvaluableFactory evaluableFactory)
        {
            this.evaluableFactory = evaluableFactory;
        }

        public string Name => "Date";

        public IEnumerable<string> Aliases => new[] {"GetDateValue"};

        public IEnumerable<int> ParametersPerSignature
        {
            get { return new[] {1, 2}; }
        }

        protected override IFunction CreateDocumentFunction()
        {
            return evaluableFactory.GetDateValueEvaluable();
        }
    }
}
