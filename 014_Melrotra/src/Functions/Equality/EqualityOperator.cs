/*
 * Decides equality for a binary operator: strings compare ordinally ignoring case, and decimals
 * compare by numeric value, through the two hooks of CompareOperatorBase.
 */
using System;
using Melrotra.Functions.Operators;

namespace Melrotra.Functions.Equality
{
	public class EqualityOperator : CompareOperatorBase
	{
		protected override bool CompareAsString(string leftOperandValue, string rightOperandValue)
		{
			// OrdinalIgnoreCase makes "Abc" equal "aBC" while leaving culture rules out, so the
			// result is the same on every machine.
			return String.Compare(leftOperandValue, rightOperandValue, StringComparison.OrdinalIgnoreCase) == 0;
		}

		protected override bool CompareAsDecimal(decimal parsedLeftOperandValue, decimal parsedRightOperandValue)
		{
			return parsedLeftOperandValue == parsedRightOperandValue;
		}
	}
}
