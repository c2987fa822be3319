/*
 * Holds solution parts, including the application branding part, as settable properties that hide
 * the SolutionContainer members of the same names.
 */
using Melrotra.Languages;
using Melrotra.Solutions;
using Melrotra.Solutions.SolutionParts.Branding;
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
    /// The properties use new rather than override, so code that holds this object as a
    /// SolutionContainer reads the base members, not the values set here. Only a reference typed as
    /// DelayedSolutionContainer sees them.
    /// </summary>
    public class DelayedSolutionContainer : SolutionContainer
    {
        public new Optional<Language> DefaultLanguage { get; set; }
        public new IShortcutDataItems ShortcutDataItems { get; set; }
        public new IDatabaseDataItems DatabaseDataItems { get; set; }
        public new ISolutionIdentification SolutionIdentification { get; set; }
        public new IChooserRootDataItems ChooserRootDataItems { get; set; }
        public new IMasterPropertyDatabaseDataItems MasterPropertyDatabaseDataItems { get; set; }
        public new IApplicationBranding ApplicationBranding { get; set; }
        public new ILanguageDatabase LanguageDatabase { get; set; }
        public new IQuickAccess QuickAccess { get; set; }
    }
}
