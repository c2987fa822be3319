/*
 * Supplies the function that evaluates section orientation.
 */
using Melrotra.Functions;

namespace Melrotra.Documents.DocumentFunctions.SectionOrientation
{
    public interface ISectionOrientationEvaluableFactory
    {
        IFunction GetSectionOrientationEvaluable();
    }
}
