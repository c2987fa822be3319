/*
 * Declares replacing functions within text, and a factory that builds such a replacer over a given
 * IFunctionEvaluator.
 */
using Melrotra.Functions.Evaluating;

namespace Melrotra.Functions.Replacing
{
    public interface ITextFunctionReplacer
    {
        string ReplaceIn(string text);
    }

    public interface ITextFunctionReplacerFactory
    {
        ITextFunctionReplacer Create(IFunctionEvaluator functionEvaluator);
    }
}
