using System.Linq;
using Melrotra.Functions;
using Melrotra.Functions.Unknown;

namespace Melrotra.Documents.DocumentFunctions.Style
{
    /// <summary>
    /// Does not apply a style; it re-emits the call as markup so the applying pass can style the
    /// text in the document later.
    /// </summary>
    public class StyleEvaluable : Function, IEvaluable
    {
        private const string StyleFunctionName = "style";
        private const int IndexOfTextEvaluable = 0;
        private const int IndexOfStyleEvaluable = 1;

        public string Evaluate()
        {
            string textToEncapsulate = Arguments.ElementAt(IndexOfTextEvaluable).Evaluate();
            string styleToEncapsulate = Arguments.ElementAt(IndexOfStyleEvaluable).Evaluate();

            // With arguments "Hello" and "Heading1" this yields style("Hello","Heading1") wrapped
            // in function markup.
            return (StyleFunctionName + "(\"" + EscapeForMarkup(textToEncapsulate) + "\",\"" + EscapeForMarkup(styleToEncapsulate) + "\")").EncapsulateWithFunctionMarkup();
        }

        /// <summary>
        /// The applying grammar reads a backslash as an escape in its string literals, so
        /// backslashes and quotes inside a value are escaped with one.
        /// </summary>
        private static string EscapeForMarkup(string value)
        {
            return value.Replace("\\", "\\\\").Replace("\"", "\\\"");
        }
    }
}
