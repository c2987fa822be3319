/*
 * Evaluates to the current section's orientation, read from the injected context on every call and
 * turned into the returned string by an explicit cast.
 */
using Melrotra.Documents.SectionFormats;
using Melrotra.Functions;

namespace Melrotra.Documents.DocumentFunctions.SectionOrientation
{
    public class SectionOrientationEvaluable : Function, IEvaluable
    {
        private readonly ISectionOrientationContext sectionFormatContext;

        public SectionOrientationEvaluable(ISectionOrientationContext sectionFormatContext)
        {
            this.sectionFormatContext = sectionFormatContext;
        }

        public string Evaluate()
        {
            return (string) sectionFormatContext.Orientation;
        }
    }
}
