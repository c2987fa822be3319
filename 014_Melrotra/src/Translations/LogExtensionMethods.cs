/*
 * Warning texts for translation lookups, all starting with "Translation: ". The Log methods write
 * them through ILogger.Warn, and the Format methods build the same strings on their own.
 */
using Melrotra.Languages;
using Melrotra.Logging;

namespace Melrotra.Translations
{
    public static class LogExtensionMethods
    {
        private const string TranslationPrefix = "Translation: ";

        public static void LogNoTranslationsForKeyFound(this ILogger logger, string key)
        {
            logger.Warn(FormatNoTranslationsForKeyFound(key));
        }

        public static void LogMissingTranslationForKeyInSpecifiedLanguage(this ILogger logger, string key, Language language)
        {
            logger.Warn(FormatMissingTranslationForKeyInSpecifiedLanguage(key, language));
        }

        public static string FormatNoTranslationsForKeyFound(string key)
        {
            return $"{TranslationPrefix}No translations for key `{key}` found.";
        }

        public static string FormatMissingTranslationForKeyInSpecifiedLanguage(string key, Language language)
        {
            // Key Save with a language whose string form is "de" gives "Translation: Missing
            // translation for key `Save` in specified language `de`."
            return $"{TranslationPrefix}Missing translation for key `{key}` in specified language `{(string)language}`.";
        }
    }
}
