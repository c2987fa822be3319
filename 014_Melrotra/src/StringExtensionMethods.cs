/*
 * String helpers for wildcard matching, case-insensitive enum parsing and equality, and integer
 * parsing that falls back to zero.
 */
using System;
using System.Text.RegularExpressions;

namespace Melrotra
{
    public static class StringExtensionMethods
    {
        /// <summary>
        /// Turns a wildcard pattern into an anchored regex, where * matches any run of characters,
        /// ? matches at most one character and everything else matches literally. Both input and
        /// pattern are trimmed and lower-cased, so case is ignored. Example: "a?c" becomes
        /// "^a.?c\z", which matches " ABC" and "ac" but not "abcd".
        /// </summary>
        public static bool IsLike(this string inputString, string pattern)
        {
            var patternString = Regex.Escape(pattern);

            patternString = patternString.Replace("\\*", ".*");
            patternString = patternString.Replace("\\?", ".?");
            patternString = "^" + patternString + "\\z";

            var trimmedInput = inputString.Trim().ToLower();
            var trimmedPattern = patternString.Trim().ToLower();

            var match = Regex.Match(trimmedInput, trimmedPattern);
            if (match.Success)
            {
                return true;
            }

            return false;
        }

        public static T ToEnum<T>(this string inputString, T defaultValue) where T : struct
        {
            T result;
            // Null, empty or unknown text returns defaultValue, and parsing ignores case.
            // Enum.TryParse also accepts numeric text, even for values the enum does not define.
            if (!string.IsNullOrEmpty(inputString) && Enum.TryParse(inputString, true, out result))
            {
                return result;
            }

            return defaultValue;
        }

        public static bool EqualsIgnoringCaseCultureInvariant(this string comparable, string compareWith)
        {
            return comparable.Equals(compareWith, StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Null, non-numeric and out-of-range text all return 0, just like "0" itself, so a zero
        /// result does not tell these cases apart. Parsing uses the current culture.
        /// </summary>
        public static int ToIntegerFallbackZero(this string inputString)
        {
            int parsedInt;
            if (int.TryParse(inputString, out parsedInt))
            {
                return parsedInt;
            }

            return 0;
        }
    }
}
