/*
 * Reads a statement's language element and stores it on the statement as an optional Language. The
 * value is set only when the element exists and holds text. A value that the Language conversion
 * rejects with ArgumentException is logged as a warning and treated as not set, so parsing goes
 * on.
 */
using Melrotra.Dcml.Instruction;
using Melrotra.Dcml.Parsing;
using Melrotra.Languages;
using Melrotra.Logging;
using System;
using System.Xml.Linq;

namespace Melrotra.Dcml.Languages.Instruction
{
    public class LanguageParsingStep : IStatementParsingStep<IModifiableStatement>
    {
        private readonly ILogger logger;

        public LanguageParsingStep(ILogger logger)
        {
            this.logger = logger;
        }

        public void Parse(XElement statementElement, IModifiableStatement statement)
        {
            var languageElement = statementElement.LanguageElement();

            // The property is always assigned, so a missing or invalid language overwrites any
            // earlier value with not set.
            statement.Language = ParseLanguage(languageElement);
        }

        static bool IsLanguageDefined(XElement languageElement)
        {
            return languageElement != null && !string.IsNullOrEmpty(languageElement.Value);
        }

        Optional<Language> ParseLanguage(XElement languageElement)
        {
            try
            {
                // Only the explicit string-to-Language conversion can reach the catch below. An
                // absent or empty element never gets to that conversion.
                return IsLanguageDefined(languageElement)
                           ? Optional<Language>.CreateSet((Language)languageElement.Value)
                           : Optional<Language>.CreateNotSet();
            }
            catch (ArgumentException exception)
            {
                this.logger.LogLanguageIsInvalid(exception);
                return Optional<Language>.CreateNotSet();
            }
        }
    }
}
