/*
 * Base for functions that collect evaluable arguments; AddArgument appends in call order, and
 * Arguments yields them to subclasses in that same order.
 */
using System.Collections.Generic;

namespace Melrotra.Functions
{
    public class Function : IFunction
    {
        private readonly IList<IEvaluable> arguments;

        protected Function()
        {
            arguments = new List<IEvaluable>();
        }

        protected IEnumerable<IEvaluable> Arguments => arguments;

        public void AddArgument(IEvaluable argument)
        {
            arguments.Add(argument);
        }
    }
}
