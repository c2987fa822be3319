/*
 * Holds the solution parts used for documents as settable properties that hide the same-named
 * SolutionContainer members; unlike DelayedSolutionContainer it has no application branding.
 */
using Melrotra.Dcml.Outputs;
using Melrotra.Languages;
using Melrotra.Solutions;
using Melrotra.Solutions.SolutionParts.DataItems.ChooserRoots;
using Melrotra.Solutions.SolutionParts.DataItems.Databases;
using Melrotra.Solutions.SolutionParts.DataItems.Databases.MasterProperties;
using Melrotra.Solutions.SolutionParts.DataItems.Shortcuts;
using Melrotra.Solutions.SolutionParts.LanguageDatabase;
using Melrotra.Solutions.SolutionParts.QuickAccess;
using Melrotra.Solutions.SolutionParts.Solution;

namespace Melrotra.Dcml
{
    /// <summary>
    /// The new modifier hides rather than overrides, so values assigned here are visible only
    /// through a DocumentsSolutionContainer reference, such as the one ViewTranslator reads
    /// DefaultLanguage from.
    /// </summary>
    public class DocumentsSolutionContainer : SolutionContainer
    {
        public new Optional<Language> DefaultLanguage { get; set; }
        public new IShortcutDataItems ShortcutDataItems { get; set; }
        public new IDatabaseDataItems DatabaseDataItems { get; set; }
        public new ISolutionIdentification SolutionIdentification { get; set; }
        public new IChooserRootDataItems ChooserRootDataItems { get; set; }
        public new IMasterPropertyDatabaseDataItems MasterPropertyDatabaseDataItems { get; set; }
        public new ILanguageDatabase LanguageDatabase { get; set; }
        public new IQuickAccess QuickAccess { get; set; }
    }
}
