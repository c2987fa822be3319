/*
 * Finds, builds and replaces functions written inline in text between [[ and ]] markers.
 * FindFunctions returns the inner text of each marked span. EncapsulateWithFunctionMarkup rebuilds
 * the marked form, which ReplaceDocumentFunction uses to swap every occurrence for a value.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Melrotra.Functions
{
	public static class FunctionInStringExtensionMethods
	{
		public const string FunctionMarkupStart = "[[";
		public const string FunctionMarkupEnd = "]]";
		/// <summary>
		/// The lazy .*? makes each match end at the first following ]], so "[[a]] x [[b]]" yields a
		/// and b rather than one long span; Singleline lets a function span line breaks.
		/// </summary>
		private static readonly Regex FunctionRegex = new Regex(@"\[\[(?<Function>.*?)]]", RegexOptions.Singleline | RegexOptions.Compiled);

		public static IEnumerable<string> FindFunctions(this string text)
		{
			return FunctionRegex.Matches(text).Cast<Match>().Select(match => match.Groups["Function"].Value);
		}

		public static string ReplaceDocumentFunction(this string text, string functionToReplace, string valueTorReplaceWith)
		{
			// string.Replace substitutes every occurrence of the marked function, not only the
			// first.
			return text.Replace(functionToReplace.EncapsulateWithFunctionMarkup(), valueTorReplaceWith);
		}

		public static string EncapsulateWithFunctionMarkup(this string functionToEncapsulate)
		{
			return FunctionMarkupStart + functionToEncapsulate + FunctionMarkupEnd;
		}
	}
}
