/*
 * Creates a content document function replacer from a supplied function evaluator instance.
 */
using Melrotra.Functions.Evaluating;

namespace Melrotra.Documents.ContentDocumentFunctions.Replacing
{
    public interface IContentDocumentFunctionReplacerFactory
    {
        IContentDocumentFunctionReplacer Create(IFunctionEvaluator functionEvaluator);
    }
}
