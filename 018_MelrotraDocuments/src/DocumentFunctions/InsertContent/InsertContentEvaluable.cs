/*
 * Turns an InsertContent call into function markup text. It uses the content identifier and, when
 * a second argument is present, that language; otherwise it uses the current language context. For
 * example, with the argument "Intro" alone and a context language whose string form is "en",
 * Evaluate returns InsertContent("Intro","en") wrapped in function markup.
 */
using System.Linq;
using Melrotra.Functions;
using Melrotra.Functions.Unknown;
using Melrotra.Languages;

namespace Melrotra.Documents.DocumentFunctions.InsertContent
{
    public class InsertContentEvaluable : Function, IEvaluable
    {
        private const string InsertContentFunctionName = "InsertContent";
        private readonly ILanguageContext languageContext;

        public InsertContentEvaluable(ILanguageContext languageContext)
        {
            this.languageContext = languageContext;
        }

        private string ContentIdentifierFromFunction
        {
            get { return Arguments.ElementAt(0).Evaluate(); }
        }

        private Language LanguageFromFunction
        {
            get { return (Language) Arguments.ElementAt(1).Evaluate(); }
        }

        private bool IsLanguageProvided
        {
            // Only the argument count is checked: one argument means the language comes from the
            // context.
            get { return Arguments.Count() > 1; }
        }
        
        public string Evaluate()
        {
            string identifierToEncapsulate = ContentIdentifierFromFunction;
            Language languageToEncapsulate = DetermineLanguage();

            // The language is always written out, so the markup always carries two quoted
            // arguments.
            return (InsertContentFunctionName + "(\"" + identifierToEncapsulate + "\",\"" + (string)languageToEncapsulate + "\")").EncapsulateWithFunctionMarkup();
        }

        private Language DetermineLanguage()
        {
            if (!IsLanguageProvided)
            {
                return this.languageContext.Language;
            }

            return LanguageFromFunction;
        }
    }
}
