/*
 * Contract that returns the Irony LanguageData for a grammar, for building a parser.
 */
using Irony.Parsing;

namespace Melrotra.Functions
{
    public interface IFunctionGrammar
    {
        LanguageData GetOrCreateLanguageData();
    }
}
