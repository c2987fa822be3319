/*
 * Locates the Word ribbon folder for a solution. It takes the single OawRibbon data item and picks
 * its path for the requested location type, falling back to the primary location. It resolves that
 * path to an absolute folder through the environment folder and the parsed shortcuts, then appends
 * the Word subfolder. When there is no OawRibbon item, it logs a debug message and returns
 * WordRibbon.Empty.
 */
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Appccelerate.IO;
using JetBrains.Annotations;
using Melrotra.IO;
using Melrotra.IO.PathResolving;
using Melrotra.IO.PathResolving.Resolving;
using Melrotra.Logging;
using Melrotra.Solutions.SolutionParts.DataItems.Shortcuts;
using Melrotra.Solutions.Loading;
namespace Melrotra.Solutions.SolutionParts.DataItems.WordRibbons
{
    [UsedImplicitly]
    public class WordRibbonDataItemParser : DataItemParser, ISolutionPartParser<IWordRibbon>
    {
        private const string WordRibbonSubFolder = "Word";


        private readonly IPathResolverFactory pathResolverFactory;
        private readonly IEnvironmentFolder environmentFolder;
        private readonly SolutionContainerDependency<IShortcutDataItems> shortcutDataItems;
        private readonly ILogger logger;


        public WordRibbonDataItemParser(
            IPathResolverFactory pathResolverFactory,
            IEnvironmentFolder environmentFolder,
            SolutionContainerDependency<IShortcutDataItems> shortcutDataItems,
            ILogger logger)
        {
            this.pathResolverFactory = pathResolverFactory;
            this.environmentFolder = environmentFolder;
            this.shortcutDataItems = shortcutDataItems;
            this.logger = logger;
        }


        public int Dependencies => ParsingDependencies.DependsOnShortcuts;


        public object Parse(XDocument solutionFileDocument, string solutionLoadPath, string locationType)
        {
            var path = GetResolvedRibbonPathOrNull(solutionFileDocument, locationType);
            if (path == null)
            {
                return WordRibbon.Empty;
            }

            // For example, a resolved folder C:\Solution\Ribbons produces a ribbon at
            // C:\Solution\Ribbons\Word.
            return WordRibbon.Create(Path.Combine((string)path, WordRibbonSubFolder));
        }


        private AbsoluteFolderPath GetResolvedRibbonPathOrNull(XDocument solutionFile, string locationType)
        {
            // SingleOrDefault returns null when no OawRibbon item exists and throws when the file
            // holds more than one.
            var ribbonDataItemElement = solutionFile.GetDataItemsOfType("OawRibbon").SingleOrDefault();
            if (ribbonDataItemElement == null)
            {
                logger.LogNoWordRibbonDefinitionsFound();
                return null;
            }

            var ribbonPath = (ShortcutPath)GetFullPathOfDataItemElement(ribbonDataItemElement, locationType);

            // A blank location-specific path is replaced by the Primary location's path before it
            // is resolved.
            if (string.IsNullOrWhiteSpace(ribbonPath.Value))
            {
                ribbonPath = (ShortcutPath)GetFullPathOfDataItemElement(ribbonDataItemElement, SolutionLocations.Primary);
            }

            // Builds a resolver from the environment folder and the current shortcuts, then
            // converts its resolved path to an absolute folder path.
            return pathResolverFactory.Create(environmentFolder, shortcutDataItems.Resolve().ToCustomShortcuts()).Resolve((string)ribbonPath).ResolvedPath.AsAbsoluteFolderPath;
        }
    }
}
