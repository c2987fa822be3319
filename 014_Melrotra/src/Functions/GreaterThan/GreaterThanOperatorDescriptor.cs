/*
 * Describes the ">" operator to the grammar and obtains a new GreaterThanOperator from the
 * injected factory when a parsed ">" node needs its function object.
 */
using Melrotra.Functions.Operators;

namespace Melrotra.Functions.GreaterThan
{
	public class GreaterThanOperatorDescriptor : FunctionDescriptorWithArguments<IEvaluable>, IBinaryOperatorDescriptor
	{
		private readonly IGreaterThanEvaluableFactory evaluableFactory;

		public GreaterThanOperatorDescriptor(IGreaterThanEvaluableFactory evaluableFactory)
		{
			this.evaluableFactory = evaluableFactory;
		}

		/// <summary>
		/// Serves as both the operator token and the parse node name in the grammar.
		/// </summary>
		public string Operator => ">";

		protected override IFunction CreateDocumentFunction()
		{
			return this.evaluableFactory.GetGreaterThanOperator();
		}
	}
}
