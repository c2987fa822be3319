/*
 * Records that a statement's language was resolved, holding a state text and the Language. The
 * constructor is private, so CreateOk is the only way to build one, and State is always Ok.
 */
using Melrotra.Documents.Reporting;
using Melrotra.Languages;

namespace Melrotra.Dcml.Languages
{
    public class DocumentLanguageProcessingEvent : IStatementProcessingEvent
    {
        private DocumentLanguageProcessingEvent(string state, Language language)
        {
            State = state;
            Language = language;
        }

        public string State { get; private set; }

        public Language Language { get; private set; }

        public static IStatementProcessingEvent CreateOk(Language language)
        {
            return new DocumentLanguageProcessingEvent("Ok", language);
        }
    }
}
