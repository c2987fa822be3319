/*
 * Turns a statement into an evaluable through the Irony parser and falls back to an unknown
 * evaluable built from the raw text when parsing fails.
 */
using Melrotra.Functions.Unknown;
using Irony.Ast;
using Irony.Parsing;

namespace Melrotra.Functions.Evaluating
{
	public class EvaluableFunctionParser
	{
		private readonly IIronyParser<IEvaluable> ironyParser;
		private readonly IUnknownEvaluableFactory evaluableFactory;

		public EvaluableFunctionParser(IIronyParser<IEvaluable> ironyParser, IUnknownEvaluableFactory evaluableFactory)
		{
			this.ironyParser = ironyParser;
			this.evaluableFactory = evaluableFactory;
		}

		public virtual IEvaluable Parse(string statement)
		{
			var result = this.ironyParser.Parse(statement);
			
			// Failed parses do not throw here; the caller still gets an evaluable for the original
			// statement.
			return result.SuccessfullyParsed
				       ? result.Root
				       : this.evaluableFactory.GetUnknownEvaluable(statement);
		}
	}
}
