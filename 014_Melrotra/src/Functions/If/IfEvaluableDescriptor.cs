/*
 * Describes the If function to the grammar: its name, no aliases, a single three-argument
 * signature, and creation of a new IfEvaluable through the injected factory.
 */
using System.Collections.Generic;
using System.Linq;
using Melrotra.Functions.DcmlFunctions;

namespace Melrotra.Functions.If
{
	public class IfEvaluableDescriptor : FunctionDescriptorWithArguments<IEvaluable>, IFunctionDescriptor, IDcmlFunctionDescriptor
	{
		private readonly IIfFunctionEvaluableFactory evaluableFactory;

		public IfEvaluableDescriptor(IIfFunctionEvaluableFactory evaluableFactory)
		{
			this.evaluableFactory = evaluableFactory;
		}

		public string Name => "If";

		public IEnumerable<string> Aliases => Enumerable.Empty<string>();

		/// <summary>
		/// A single entry, so the grammar accepts only If(p, p, p); any other argument count fails
		/// to parse.
		/// </summary>
		public IEnumerable<int> ParametersPerSignature => new[] { 3 };

		protected override IFunction CreateDocumentFunction()
		{
			return this.evaluableFactory.GetIfEvaluable();
		}
	}
}
