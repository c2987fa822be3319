/*
 * Replaces the named values of the value function context.
 */
using System.Collections.Generic;

namespace Melrotra.Documents.DocumentFunctions.Value
{
    public interface IValueEvaluableContextModifier
    {
        void SetContext(IEnumerable<NamedValue> contextValues);
    }
}
