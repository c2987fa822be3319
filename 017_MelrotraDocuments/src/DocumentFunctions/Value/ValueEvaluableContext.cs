/*
 * Holds the named values that the Value function reads, and Values is empty until SetContext runs.
 */
using System.Collections.Generic;
using System.Linq;

namespace Melrotra.Documents.DocumentFunctions.Value
{
    public class ValueEvaluableContext : IValueEvaluableContext, IValueEvaluableContextModifier
    {
        private IEnumerable<NamedValue> values;

        public IEnumerable<NamedValue> Values => values ?? Enumerable.Empty<NamedValue>();

        public void SetContext(IEnumerable<NamedValue> contextValues)
        {
            // ToList takes a snapshot, so later changes to the caller's sequence are not seen.
            values = contextValues.ToList();
        }
    }
}
