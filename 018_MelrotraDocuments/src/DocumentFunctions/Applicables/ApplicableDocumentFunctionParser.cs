/*
 * Turns a function statement string into an applicable object. The Irony parser tries the
 * statement first, and if that fails the unknown-applicable factory builds a fallback, so callers
 * get something to apply rather than a failed parse result.
 */
using Melrotra.Functions;

namespace Melrotra.Documents.DocumentFunctions.Applicables
{
    public class ApplicableDocumentFunctionParser
    {
        private readonly IIronyParser<IApplicable> ironyParser;
        private readonly IUnknownApplicableFactory unknownApplicableFactory;

        public ApplicableDocumentFunctionParser(IIronyParser<IApplicable> ironyParser, IUnknownApplicableFactory unknownApplicableFactory)
        {
            this.ironyParser = ironyParser;
            this.unknownApplicableFactory = unknownApplicableFactory;
        }

        public virtual IApplicable Parse(string statement)
        {
            IronyParserResult<IApplicable> parserResult = ironyParser.Parse(statement);

            if (!parserResult.SuccessfullyParsed)
            {
                // The whole statement text is passed on, not just a function name, and it becomes
                // the name an UnknownApplicable logs.
                return unknownApplicableFactory.GetUnknownApplicable(statement);
            }

            return parserResult.Root;
        }
    }
}
