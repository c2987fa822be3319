/*
 * Creates a rich text content loader that is bound to a supplied path resolver and a supplied
 * function evaluator.
 */
using Melrotra.Functions.Evaluating;
using Melrotra.IO.PathResolving.Resolving;

namespace Melrotra.Documents.DataEndpoints.RichTextContentControls.Mapping.RichTextContentInDocument.Loading
{
    public interface IRichTextContentInDocumentLoaderFactory
    {
        IRichTextContentInDocumentLoader Create(IPathResolver pathResolver, IFunctionEvaluator functionEvaluator);
    }
}
