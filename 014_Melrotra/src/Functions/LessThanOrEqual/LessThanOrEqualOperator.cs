/*
 * Less-than-or-equal comparison. It uses decimals when both operands parse, so "5.00" <= "5" is
 * true by value. Otherwise it compares ordinal, case-insensitive strings, so "abc" <= "ABC" is
 * true because they compare equal.
 */
using Melrotra.Functions.Operators;
using System;

namespace Melrotra.Functions.LessThanOrEqual
{
    public class LessThanOrEqualOperator : CompareOperatorBase
    {
        protected override bool CompareAsString(string leftOperandValue, string rightOperandValue)
        {
            return String.Compare(
                leftOperandValue,
                rightOperandValue,
                StringComparison.OrdinalIgnoreCase) <= 0;
        }

        protected override bool CompareAsDecimal(decimal parsedLeftOperandValue, decimal parsedRightOperandValue)
        {
            return parsedLeftOperandValue <= parsedRightOperandValue;
        }
    }
}
