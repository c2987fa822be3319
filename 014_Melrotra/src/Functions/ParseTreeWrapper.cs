/*
 * Turns an Irony parse tree into a result. Without errors, the root's AstNode is cast to TResult,
 * and the cast throws if it is another type; with errors, it returns a failure.
 */
using Irony.Parsing;

namespace Melrotra.Functions
{
    public class ParseTreeWrapper<TResult> : IParseTreeWrapper<TResult>
    {
        public IronyParserResult<TResult> CreateParseResult(ParseTree parseTree)
        {
            if (!parseTree.HasErrors())
            {
                return IronyParserResult<TResult>.CreateSuccessfullyParsedResult((TResult) parseTree.Root.AstNode);
            }

            return IronyParserResult<TResult>.CreateUnsuccessfullyParsedResult();
        }
    }
}
