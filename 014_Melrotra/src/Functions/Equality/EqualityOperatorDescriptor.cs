/*
 * Describes the "=" operator to the grammar and obtains a new EqualityOperator from the injected
 * factory whenever a parsed "=" node needs a function object.
 */
using Melrotra.Functions.Operators;

namespace Melrotra.Functions.Equality
{
	public class EqualityOperatorDescriptor : FunctionDescriptorWithArguments<IEvaluable>, IBinaryOperatorDescriptor
	{
		private readonly IEqualityEvaluableFactory evaluableFactory;

		public EqualityOperatorDescriptor(IEqualityEvaluableFactory evaluableFactory)
		{
			this.evaluableFactory = evaluableFactory;
		}

		/// <summary>
		/// The grammar uses this string both as the operator token between the two operands and as
		/// the name of the operator's parse node.
		/// </summary>
		public string Operator => "=";

		protected override IFunction CreateDocumentFunction()
		{
			return this.evaluableFactory.GetEqualityOperator();
		}
	}
}
