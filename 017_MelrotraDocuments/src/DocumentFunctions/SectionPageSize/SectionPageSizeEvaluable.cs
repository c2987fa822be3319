/*
 * Evaluates to the current section's page size, read from the injected context on every call and
 * turned into the returned string by an explicit cast.
 */
using Melrotra.Documents.SectionFormats;
using Melrotra.Functions;

namespace Melrotra.Documents.DocumentFunctions.SectionPageSize
{
    public class SectionPageSizeEvaluable : Function, IEvaluable
    {
        private readonly ISectionPageSizeContext sectionPageSizeContext;

        public SectionPageSizeEvaluable(ISectionPageSizeContext sectionPageSizeContext)
        {
            this.sectionPageSizeContext = sectionPageSizeContext;
        }

        public string Evaluate()
        {
            return (string) sectionPageSizeContext.PageSize;
        }
    }
}
