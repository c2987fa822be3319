/*
 * Describes the ">=" operator to the grammar and obtains a new GreaterThanOrEqualOperator from the
 * injected factory when a parsed ">=" node needs its function object.
 */
using Melrotra.Functions.Operators;

namespace Melrotra.Functions.GreaterThanOrEqual
{
	public class GreaterThanOrEqualOperatorDescriptor : FunctionDescriptorWithArguments<IEvaluable>, IBinaryOperatorDescriptor
	{
		private readonly IGreaterThanOrEqualEvaluableFactory evaluableFactory;

		public GreaterThanOrEqualOperatorDescriptor(IGreaterThanOrEqualEvaluableFactory evaluableFactory)
		{
			this.evaluableFactory = evaluableFactory;
		}

		/// <summary>
		/// Used as both the operator token and the parse node name; it is also added to the
		/// grammar's punctuation list.
		/// </summary>
		public string Operator => ">=";

		protected override IFunction CreateDocumentFunction()
		{
			return this.evaluableFactory.GetGreaterThanOrEqualOperator();
		}
	}
}
