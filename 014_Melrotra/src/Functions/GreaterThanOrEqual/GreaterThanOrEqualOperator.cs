/*
 * Decides "greater than or equal" for a binary operator: strings compare ordinally ignoring case,
 * and decimals compare by value, through CompareOperatorBase's hooks.
 */
using System;
using Melrotra.Functions.Operators;

namespace Melrotra.Functions.GreaterThanOrEqual
{
	public class GreaterThanOrEqualOperator : CompareOperatorBase
	{
		protected override bool CompareAsString(string leftOperandValue, string rightOperandValue)
		{
			// A compare result of zero counts as true, so "abc" >= "ABC" holds.
			return String.Compare(leftOperandValue, rightOperandValue, StringComparison.OrdinalIgnoreCase) >= 0;
		}

		protected override bool CompareAsDecimal(decimal parsedLeftOperandValue, decimal parsedRightOperandValue)
		{
			return parsedLeftOperandValue >= parsedRightOperandValue;
		}
	}
}
