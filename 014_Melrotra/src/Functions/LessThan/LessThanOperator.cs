/*
 * Less-than comparison. It is numeric when both operands parse as decimals, so "2" < "10" is true.
 * Otherwise it uses ordinal, case-insensitive order, so "apple" < "Banana" is true.
 */
using Melrotra.Functions.Operators;
using System;

namespace Melrotra.Functions.LessThan
{
    public class LessThanOperator : CompareOperatorBase
    {
        protected override bool CompareAsString(string leftOperandValue, string rightOperandValue)
        {
            return String.Compare(leftOperandValue, rightOperandValue, StringComparison.OrdinalIgnoreCase) < 0;
        }

        protected override bool CompareAsDecimal(decimal parsedLeftOperandValue, decimal parsedRightOperandValue)
        {
            return parsedLeftOperandValue < parsedRightOperandValue;
        }
    }
}
