/*
 * Evaluates both operands and concatenates the two strings.
 */
using Melrotra.Functions.Operators;

namespace Melrotra.Functions.Ampersand
{
    public class AmpersandOperator : BinaryOperator
    {
        public override string Evaluate()
        {
            // The left operand is evaluated before the right, so ("ab", "cd") yields "abcd".
            var left = LeftOperand.Evaluate();
            var right = RightOperand.Evaluate();
            return left + right;
        }
    }
}
