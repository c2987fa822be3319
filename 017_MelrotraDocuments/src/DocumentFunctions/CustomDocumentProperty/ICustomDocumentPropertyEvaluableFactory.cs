/*
 * Supplies the function that evaluates custom document property values.
 */
using Melrotra.Functions;

namespace Melrotra.Documents.DocumentFunctions.CustomDocumentProperty
{
    public interface ICustomDocumentPropertyEvaluableFactory
    {
        IFunction GetCustomDocumentPropertyEvaluable();
    }
}
