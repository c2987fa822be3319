/*
 * Base for two-operand operators. Arguments are stored in the order added, the first being the
 * left operand and the second the right. Reading an operand before it is added throws, and any
 * arguments beyond two are ignored.
 */
using System.Collections.Generic;

namespace Melrotra.Functions.Operators
{
    public abstract class BinaryOperator : IFunction, IEvaluable
    {
        private const int IndexOfLeftOperand = 0;
        private const int IndexOfRightOperand = 1;
        private readonly IList<IEvaluable> arguments;

        protected BinaryOperator()
        {
            arguments = new List<IEvaluable>();
        }

        protected IEvaluable RightOperand => arguments[IndexOfRightOperand];

        protected IEvaluable LeftOperand => arguments[IndexOfLeftOperand];

        public void AddArgument(IEvaluable argument)
        {
            arguments.Add(argument);
        }

        public abstract string Evaluate();
    }
}
