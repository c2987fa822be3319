/*
 * Returns "true" at the first argument whose result IsTrue, leaving later arguments unevaluated.
 * It returns "false" when none do or there are no arguments.
 */
using Melrotra.Functions.VariadicFunctions;

namespace Melrotra.Functions.Or
{
    public class OrEvaluable : Function, IEvaluable
    {
        public string Evaluate()
        {
            foreach (var evaluable in Arguments)
            {
                if (evaluable.Evaluate().IsTrue())
                {
                    return "true";
                }
            }

            return "false";
        }
    }
}
