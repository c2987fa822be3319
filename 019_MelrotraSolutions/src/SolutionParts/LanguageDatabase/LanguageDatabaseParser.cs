/*
 * Finds the solution's OawDatabase data item whose IDName is Language and builds its file path for
 * the requested location type. When that path is blank, it uses the primary location instead. The
 * path is then resolved to an absolute file path with custom shortcuts taken from the already
 * parsed shortcut data items, which is why the parser declares a dependency on shortcuts.
 */
using System.Linq;
using System.Xml.Linq;
using Melrotra.IO.PathResolving;
using Melrotra.IO.PathResolving.Resolving;
using Melrotra.Solutions.SolutionParts.DataItems;
using Melrotra.Solutions.SolutionParts.DataItems.Shortcuts;
using Melrotra.Solutions.Loading;

namespace Melrotra.Solutions.SolutionParts.LanguageDatabase
{
    public class LanguageDatabaseParser : DataItemParser, ISolutionPartParser<ILanguageDatabase>
    {
        private readonly IPathResolverFactory pathResolverFactory;
        private readonly IEnvironmentFolder environmentFolder;
        private readonly SolutionContainerDependency<IShortcutDataItems> shortcutDataItems;
        
        public LanguageDatabaseParser(IPathResolverFactory pathResolverFactory, IEnvironmentFolder environmentFolder, SolutionContainerDependency<IShortcutDataItems> shortcutDataItems)
        {
            this.pathResolverFactory = pathResolverFactory;
            this.environmentFolder = environmentFolder;
            this.shortcutDataItems = shortcutDataItems;
        }

        public int Dependencies
        {
            get { return ParsingDependencies.DependsOnShortcuts; }
        }

        public object Parse(XDocument solutionFileDocument, string solutionLoadPath, string locationType)
        {
            // SingleOrDefault throws if two database items are named Language, and gives null if
            // none is.
            var dataItemNode = solutionFileDocument.GetDataItemsOfType("OawDatabase").SingleOrDefault(dataItem => this.GetIdNameOfDataItemElement(dataItem) == "Language");
            var languageDatabasePath = this.GetFullPathOfDataItemElement(dataItemNode, locationType);
            if (string.IsNullOrWhiteSpace(languageDatabasePath))
            {
                languageDatabasePath = this.GetFullPathOfDataItemElement(dataItemNode, SolutionLocations.Primary);
            }

            // Shortcut data items are resolved here, at parse time, so the shortcut part must
            // already be loaded; placeholders in the stored path are expanded through these
            // shortcuts.
            var pathResolver = this.pathResolverFactory.Create(this.environmentFolder, this.shortcutDataItems.Resolve().ToCustomShortcuts());
            return new Melrotra.Solutions.SolutionParts.LanguageDatabase.LanguageDatabase(pathResolver.Resolve(languageDatabasePath).ResolvedPath.AsAbsoluteFilePath);
        }
    }
}
