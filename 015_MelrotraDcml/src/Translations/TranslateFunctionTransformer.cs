/*
 * Rewrites translate tags in a string into function calls; null or empty input gives an empty
 * string.
 */
using System.Text.RegularExpressions;
using static Melrotra.Functions.FunctionInStringExtensionMethods;

namespace Melrotra.Dcml.Translations
{
    public class TranslateFunctionTransformer
    {
        private const string TranslatePattern = "<translate>(?<Content>.*?)</translate>";

        public virtual string Transform(string function)
        {
            if (string.IsNullOrEmpty(function))
            {
                return string.Empty;
            }

            // The pattern is case-insensitive, lazy and Singleline. "<TRANSLATE>Save</TRANSLATE>"
            // becomes Translate("Save") wrapped in function markup, even when the tag spans line
            // breaks. Matches are taken from the input once, and Replace swaps every copy of a
            // repeated tag at its first match.
            var r = new Regex(TranslatePattern, RegexOptions.Singleline | RegexOptions.IgnoreCase);

            foreach (Match match in r.Matches(function))
            {
                var key = match.Groups["Content"].Value;
                var replacement = "Translate(\"" + key + "\")";
                function = function.Replace(match.Value, replacement.EncapsulateWithFunctionMarkup());
            }

            return function;
        }
    }
}
