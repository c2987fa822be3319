/*
 * Supplies the function that evaluates bookmark values.
 */
using Melrotra.Functions;

namespace Melrotra.Documents.DocumentFunctions.Bookmark
{
    public interface IBookmarkEvaluableFactory
    {
        IFunction GetBookmarkValueEvaluable();
    }
}
