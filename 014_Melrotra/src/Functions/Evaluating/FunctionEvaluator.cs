/*
 * Evaluates a function string by parsing it into an evaluable and returning that evaluable's
 * string result, which is the unknown evaluable's result when parsing fails.
 */
using Irony.Ast;
using Irony.Parsing;

namespace Melrotra.Functions.Evaluating
{
	public class FunctionEvaluator : IFunctionEvaluator
	{
		private readonly EvaluableFunctionParser functionParser;

		public FunctionEvaluator(EvaluableFunctionParser functionParser)
		{
			this.functionParser = functionParser;
		}

		public string Evaluate(string documentFunction)
		{
			return this.functionParser.Parse(documentFunction)
			           .Evaluate();
		}
	}
}
