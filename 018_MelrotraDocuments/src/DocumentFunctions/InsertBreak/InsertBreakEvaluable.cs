/*
 * An evaluable that returns the evaluated text of its one argument, the break type, without
 * changing it.
 */
using System.Linq;
using Melrotra.Functions;
using Melrotra.Functions.Unknown;

namespace Melrotra.Documents.DocumentFunctions.InsertBreak
{
    public class InsertBreakEvaluable : Function, IEvaluable
    {
        private const int IndexOfBreakTypeEvaluable = 0;

        public string Evaluate()
        {
            return Arguments.ElementAt(IndexOfBreakTypeEvaluable).Evaluate();
        }
    }
}
