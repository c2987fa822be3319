/*
 * Bundles four optional document settings (solution id, language, view and page selection), each
 * of which may be left not set. Values are assigned only in the constructor. Empty is one shared
 * instance with every setting not set.
 */
using Melrotra.Documents.Views;
using Melrotra.Languages;

namespace Melrotra.Documents.DocumentSettings
{
    public class DocumentSettings
    {
        public static readonly DocumentSettings Empty = new DocumentSettings(Optional<string>.CreateNotSet(), Optional<Language>.CreateNotSet(), Optional<View>.CreateNotSet(), Optional<string>.CreateNotSet());

        public DocumentSettings(Optional<string> solutionId, Optional<Language> language, Optional<View> view, Optional<string> pageSelect)
        {
            SolutionId = solutionId;
            Language = language;
            View = view;
            PageSelect = pageSelect;
        }

        public Optional<string> SolutionId { get; private set; }

        public Optional<Language> Language { get; private set; }

        public Optional<View> View { get; private set; }

        public Optional<string> PageSelect { get; private set; }
    }
}
