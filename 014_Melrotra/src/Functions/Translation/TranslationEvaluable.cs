/*
 * Translates a key taken from the first argument. The target language is the second argument when
 * given, otherwise the language from the injected context.
 */
using Melrotra.Languages;
using Melrotra.Translations;
using System.Linq;

namespace Melrotra.Functions.Translation
{
    public class TranslationEvaluable : Function, IEvaluable
    {
        private const int IndexOfKey = 0;
        private const int IndexOfLanguage = 1;
        private readonly ILanguageContext languageContext;
        private readonly ITranslator translator;

        public TranslationEvaluable(
            ILanguageContext languageContext,
            ITranslator translator)
        {
            this.languageContext = languageContext;
            this.translator = translator;
        }

        public string Evaluate()
        {
            var key = Arguments.ElementAt(IndexOfKey).Evaluate();

            // Example: Translation("Title") uses languageContext.Language, while
            // Translation("Title", "fr") builds a Language from the evaluated "fr". Any arguments
            // past the second are ignored.
            var language = LanguageIsProvided()
                ? new Language(Arguments.ElementAt(IndexOfLanguage).Evaluate())
                : languageContext.Language;
            
            return translator.Translate(key, language);
        }

        private bool LanguageIsProvided()
        {
            return Arguments.Count() > 1;
        }
    }
}
