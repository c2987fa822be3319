/*
 * Turns a language code into an optional Language. Null, empty or whitespace gives not set, and so
 * does any code whose conversion to Language throws ArgumentException, so callers never see that
 * exception.
 */
using System;
using Melrotra.Languages;

namespace Melrotra.Documents.Languages
{
    public static class LanguageParser
    {
        public static Optional<Language> Parse(string languageCode)
        {
            try
            {
                return string.IsNullOrWhiteSpace(languageCode) == false ? Optional<Language>.CreateSet((Language)languageCode) : Optional<Language>.CreateNotSet();
            }
            catch (ArgumentException)
            {
                return Optional<Language>.CreateNotSet();
            }
        }
    }
}
