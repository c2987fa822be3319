/*
 * Returns the active view context's current value, cast to a string, each time it is evaluated.
 */
using Melrotra.Documents.Views;
using Melrotra.Functions;

namespace Melrotra.Documents.DocumentFunctions.View
{
    public class ViewEvaluable : Function, IEvaluable
    {
        private readonly IActiveViewContext activeViewContext;

        public ViewEvaluable(IActiveViewContext activeViewContext)
        {
            this.activeViewContext = activeViewContext;
        }

        public string Evaluate()
        {
            return (string) activeViewContext.Current;
        }
    }
}
