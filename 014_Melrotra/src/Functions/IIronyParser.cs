/*
 * Parses a statement string into an IronyParserResult of the chosen result type.
 */
namespace Melrotra.Functions
{
    public interface IIronyParser<TResult>
    {
        IronyParserResult<TResult> Parse(string statement);
    }
}
