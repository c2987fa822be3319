/*
 * Fills a translator from several translation sources in the order given. Each source's rows are
 * read through ITranslationDataTableReader and passed one by one to ITranslatorModifier.Add as
 * key, language and value.
 */
using Appccelerate.IO;
using System.Collections.Generic;
using System.Linq;

namespace Melrotra.Translations
{
    public class TranslationLoader
    {
        private const int IndexOfKey = 0;
        private const int IndexOfLanguage = 1;
        private const int IndexOfValue = 2;

        private readonly ITranslatorModifier translatorModifier;
        private readonly ITranslationDataTableReader translationDataTableReader;

        public TranslationLoader(ITranslatorModifier translatorModifier, ITranslationDataTableReader translationDataTableReader)
        {
            this.translationDataTableReader = translationDataTableReader;
            this.translatorModifier = translatorModifier;
        }

        /// <summary>
        /// With Translator as the modifier, the first text added for a key and language is kept and
        /// later ones are ignored, so earlier sources win. If two sources both hold Save for one
        /// language, the first source's text remains.
        /// </summary>
        public virtual void Load(params AbsoluteFilePath[] prioritizedTranslationSources)
        {
            foreach (var source in prioritizedTranslationSources)
            {
                var translations = translationDataTableReader.GetTranslationsFrom(source);
                AddTranslations(translations);
            }
        }

        private void AddTranslations(IEnumerable<IEnumerable<string>> translations)
        {
            foreach (var translation in translations)
            {
                AddTranslationEntry(translation.ToList());
            }
        }

        private void AddTranslationEntry(IList<string> translation)
        {
            string translationKey = translation[IndexOfKey];
            // The column order follows TranslationDataReader, and the culture string becomes
            // Language through its explicit conversion.
            var translationLanguage = (Languages.Language)translation[IndexOfLanguage];
            var translationValue = translation[IndexOfValue];

            translatorModifier.Add(translationKey, translationLanguage, translationValue);
        }
    }
}
