/*
 * Turns a finished Irony ParseTree into a typed IronyParserResult.
 */
using Irony.Parsing;

namespace Melrotra.Functions
{
    public interface IParseTreeWrapper<TResult>
    {
        IronyParserResult<TResult> CreateParseResult(ParseTree parseTree);
    }
}
