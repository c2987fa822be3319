/*
 * Holds translations by key, then by language, filled by Add, read by Translate and flattened by
 * MergedTranslations. Keys compare case-insensitively under the invariant culture, so Save and
 * SAVE share one entry. Translate never returns null: a missing key or missing language logs a
 * warning and gives an empty string.
 */
using Melrotra.Languages;
using Melrotra.Logging;
using System;
using System.Collections.Generic;

namespace Melrotra.Translations
{
    public class Translator : ITranslatorModifier, ITranslator, IMergedTranslations
    {
        private readonly ILogger logger;
        private readonly IDictionary<string, IDictionary<Language, string>> mergedTranslations;

        public Translator(ILogger logger)
        {
            this.logger = logger;
            mergedTranslations = new Dictionary<string, IDictionary<Language, string>>(StringComparer.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Builds a new list on each read, one tuple per key and language, so later Add calls leave
        /// an already returned list unchanged.
        /// </summary>
        public IEnumerable<Tuple<string, Language, string>> MergedTranslations
        {
            get
            {
                var result = new List<Tuple<string, Language, string>>();
                foreach (var item in mergedTranslations)
                {
                    foreach (var item2 in item.Value)
                    {
                        result.Add(new Tuple<string, Language, string>(item.Key, item2.Key, item2.Value));
                    }
                }

                return result;
            }

        }

        /// <summary>
        /// Warns through LogNoTranslationsForKeyFound when the key is absent; a missing language is
        /// handled by GetTranslationFor.
        /// </summary>
        public string Translate(string key, Language language)
        {
            string translation = null;
            if (ContainsTranslationsForKey(key))
            {
                translation = GetTranslationFor(key, language);
            }
            else
            {
                logger.LogNoTranslationsForKeyFound(key);
            }

            return translation ?? string.Empty;
        }

        /// <summary>
        /// Keeps the first text for each key and language pair, and later ones are dropped without
        /// a warning. Add("Save", lang, "Speichern") then Add("SAVE", lang, "Sichern") leaves
        /// Speichern.
        /// </summary>
        public void Add(string key, Language language, string translation)
        {
            if (IsNewTranslationsKey(key))
            {
                var translationsByLanguage = new Dictionary<Language, string> { { language, translation } };
                mergedTranslations.Add(key, translationsByLanguage);
            }
            else if (IsNewLanguageTranslation(key, language))
            {
                var translationsForKey = mergedTranslations[key];
                translationsForKey.Add(language, translation);
            }
        }

        /// <summary>
        /// Called only after the key is known to exist, so the indexer on mergedTranslations does
        /// not throw KeyNotFoundException here.
        /// </summary>
        private string GetTranslationFor(string key, Language language)
        {
            string translation = null;
            var translationsForKey = mergedTranslations[key];
            if (ContainsTranslationFor(key, language))
            {
                translation = translationsForKey[language];
            }
            else
            {
                logger.LogMissingTranslationForKeyInSpecifiedLanguage(key, language);
            }

            return translation ?? string.Empty;
        }

        private bool ContainsTranslationsForKey(string key)
        {
            return mergedTranslations.ContainsKey(key);
        }

        private bool ContainsTranslationFor(string key, Language language)
        {
            return mergedTranslations[key].ContainsKey(language);
        }

        private bool IsNewLanguageTranslation(string key, Language language)
        {
            return !ContainsTranslationFor(key, language);
        }

        private bool IsNewTranslationsKey(string key)
        {
            return !ContainsTranslationsForKey(key);
        }
    }
}
