/*
 * Supplies the function that evaluates the section page size.
 */
using Melrotra.Functions;

namespace Melrotra.Documents.DocumentFunctions.SectionPageSize
{
    public interface ISectionPageSizeEvaluableFactory
    {
        IFunction GetSectionPageSizeEvaluable();
    }
}
