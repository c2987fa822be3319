/*
 * Logical AND over any number of arguments, returning the strings "true" or "false".
 */
using System.Linq;

namespace Melrotra.Functions.And
{
    public class AndEvaluable : Function, IEvaluable
    {
        public string Evaluate()
        {
            // With no arguments the result is "false", not "true".
            if (!this.Arguments.Any())
                return "false";

            // Evaluation stops at the first argument that IsNotTrue reports, so later arguments
            // are not evaluated.
            foreach (var arg in this.Arguments)
            {
                string evaluated = arg.Evaluate();
                if (evaluated.IsNotTrue())
                    return "false";
            }

            return "true";
        }
    }
}
