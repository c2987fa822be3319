/*
 * Parses a statement string into an evaluable tree using the injected Irony parser. When parsing
 * fails, it asks the unknown-evaluable factory for an evaluable built from the raw statement, so
 * callers get an evaluable back instead of a failure flag.
 */
using Melrotra.Functions;
using Melrotra.Functions.Unknown;

namespace Melrotra.Dcml.InstructionPreprocessing.DcmlFunctions
{
    public class EvaluableDcmlFunctionParser
    {
        private readonly IIronyParser<IEvaluable> ironyParser;
        private readonly IUnknownEvaluableFactory evaluableFactory;

        public EvaluableDcmlFunctionParser(IIronyParser<IEvaluable> ironyParser, IUnknownEvaluableFactory evaluableFactory)
        {
            this.ironyParser = ironyParser;
            this.evaluableFactory = evaluableFactory;
        }

        public virtual IEvaluable Parse(string statement)
        {
            IronyParserResult<IEvaluable> result = ironyParser.Parse(statement);
            if (!result.SuccessfullyParsed)
            {
                // On failure result.Root is never read; the original statement text goes to the
                // factory unchanged.
                return evaluableFactory.GetUnknownEvaluable(statement);
            }
            return result.Root;
        }
    }
}
