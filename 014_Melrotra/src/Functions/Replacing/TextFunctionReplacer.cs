/*
 * Replaces each function occurrence found in a text with its evaluated value. Null or empty input
 * gives an empty string.
 */
using Melrotra.Functions.Evaluating;
using System.Linq;

namespace Melrotra.Functions.Replacing
{
    public class TextFunctionReplacer : ITextFunctionReplacer
    {
        private readonly IFunctionEvaluator functionEvaluator;

        public TextFunctionReplacer(IFunctionEvaluator functionEvaluator)
        {
            this.functionEvaluator = functionEvaluator;
        }

        public string ReplaceIn(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return string.Empty;
            }

            // Distinct means each identical function text is evaluated once. Replacements run in
            // sequence, each on the text as changed by the previous ones.
            foreach (var function in text.FindFunctions().Distinct())
            {
                text = text.ReplaceDocumentFunction(function, functionEvaluator.Evaluate(function));
            }

            return text;
        }
    }
}
