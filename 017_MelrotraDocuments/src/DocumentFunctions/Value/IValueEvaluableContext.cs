/*
 * Exposes the named values available to the value function.
 */
using System.Collections.Generic;

namespace Melrotra.Documents.DocumentFunctions.Value
{
    public interface IValueEvaluableContext
    {
        IEnumerable<NamedValue> Values { get; }
    }
}
