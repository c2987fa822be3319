/*
 * Evaluates both operands and turns a comparison into the strings "true" or "false". Subclasses
 * supply the test twice: numerically when both values parse as invariant-culture decimals, and as
 * strings otherwise.
 */
using System.Globalization;

namespace Melrotra.Functions.Operators
{
    public abstract class CompareOperatorBase : BinaryOperator
    {
        public override string Evaluate()
        {
            var leftOperandValue = LeftOperand.Evaluate();
            var rightOperandValue = RightOperand.Evaluate();

            if (!Compare(leftOperandValue, rightOperandValue))
            {
                return "false";
            }

            return "true";
        }

        protected abstract bool CompareAsString(string leftOperandValue, string rightOperandValue);

        protected abstract bool CompareAsDecimal(decimal parsedLeftOperandValue, decimal parsedRightOperandValue);

        private bool Compare(string leftOperandValue, string rightOperandValue)
        {
            // Both values must parse for a numeric comparison; if only one does, as with "10"
            // against "abc", both compare as strings.
            if (TryParseAsDecimalUsingInvariantCulture(leftOperandValue, out var parsedLeftOperandValue) 
                && TryParseAsDecimalUsingInvariantCulture(rightOperandValue, out var parsedRightOperandValue))
            {
                return CompareAsDecimal(parsedLeftOperandValue, parsedRightOperandValue);
            }

            return CompareAsString(leftOperandValue, rightOperandValue);
        }

        private static bool TryParseAsDecimalUsingInvariantCulture(
            string value,
            out decimal parsedValue)
        {
            // NumberStyles.Number admits a sign, surrounding spaces, '.' as the decimal point and
            // ',' as the group separator, so "1,000.5" parses as 1000.5; exponents do not parse.
            return decimal.TryParse(value, NumberStyles.Number, CultureInfo.InvariantCulture, out parsedValue);
        }
    }
}
