/*
 * Compares a string with "true" using EqualsIgnoringCaseCultureInvariant, and IsNotTrue negates
 * that, so any other text counts as not true.
 */
namespace Melrotra.Functions
{
	public static class BooleanFunctionExtensionMethods
	{
		public const string False = "false";
		public const string True = "true";

		public static bool IsTrue(this string value)
		{
			return value.EqualsIgnoringCaseCultureInvariant(True);
		}

		public static bool IsNotTrue(this string value)
		{
			return !IsTrue(value);
		}
	}
}
