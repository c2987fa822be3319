/*
 * Decides "greater than" for a binary operator: strings compare ordinally ignoring case, and
 * decimals compare by numeric value, through CompareOperatorBase's hooks.
 */
using System;
using Melrotra.Functions.Operators;

namespace Melrotra.Functions.GreaterThan
{
	public class GreaterThanOperator : CompareOperatorBase
	{
		protected override bool CompareAsString(string leftOperandValue, string rightOperandValue)
		{
			// Ordinal order compares character codes, so "b" > "A" holds because case is ignored,
			// while "10" > "9" is false as text.
			return String.Compare(leftOperandValue, rightOperandValue, StringComparison.OrdinalIgnoreCase) > 0;
		}

		protected override bool CompareAsDecimal(decimal parsedLeftOperandValue, decimal parsedRightOperandValue)
		{
			return parsedLeftOperandValue > parsedRightOperandValue;
		}
	}
}
