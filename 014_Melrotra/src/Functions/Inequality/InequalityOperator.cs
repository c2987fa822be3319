/*
 * Not-equal comparison. Operands that both parse as decimals compare by value, so "1.0" and "1"
 * count as equal. Otherwise the strings compare ordinally, ignoring case, so "abc" equals "ABC".
 */
using Melrotra.Functions.Operators;
using System;

namespace Melrotra.Functions.Inequality
{
    public class InequalityOperator : CompareOperatorBase
    {
        protected override bool CompareAsString(string leftOperandValue, string rightOperandValue)
        {
            return String.Compare(
                leftOperandValue,
                rightOperandValue,
                StringComparison.OrdinalIgnoreCase) != 0;
        }

        protected override bool CompareAsDecimal(decimal parsedLeftOperandValue, decimal parsedRightOperandValue)
        {
            return parsedLeftOperandValue != parsedRightOperandValue;
        }
    }
}
