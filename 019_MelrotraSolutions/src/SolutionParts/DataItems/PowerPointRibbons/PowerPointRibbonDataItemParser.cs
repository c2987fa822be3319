/*
 * Locates the one OawRibbon data item in the solution XML and turns its path into a
 * PowerPointRibbon rooted in the PowerPoint subfolder of that path. GetResolvedRibbonPathOrNull
 * takes the path for the requested location type and falls back to the primary location when it is
 * blank. It then resolves the path with the environment folder and the solution's shortcuts. When
 * no ribbon item exists, it logs at debug level and returns null, which Parse maps to
 * PowerPointRibbon.Empty.
 */
using System.Linq;
using System.Xml.Linq;
using Appccelerate.IO;
using Melrotra.IO.PathResolving;
using Melrotra.IO.PathResolving.Resolving;
using Melrotra.Logging;
using Melrotra.Solutions.SolutionParts.DataItems.Shortcuts;
using Melrotra.Solutions.Loading;

namespace Melrotra.Solutions.SolutionParts.DataItems.PowerPointRibbons
{
    public class PowerPointRibbonDataItemParser : DataItemParser, ISolutionPartParser<IPowerPointRibbon>
    {
        private const string PowerPointRibbonSubFolder = "PowerPoint";
        private readonly IPathResolverFactory pathResolverFactory;
        private readonly IEnvironmentFolder environmentFolder;
        private readonly SolutionContainerDependency
            <Melrotra.Solutions.SolutionParts.DataItems.Shortcuts.IShortcutDataItems> shortcutDataItems;

        private readonly ILogger logger;

        public PowerPointRibbonDataItemParser(
            IPathResolverFactory pathResolverFactory,
            IEnvironmentFolder environmentFolder,
            SolutionContainerDependency
                <Melrotra.Solutions.SolutionParts.DataItems.Shortcuts.IShortcutDataItems> shortcutDataItems,
            ILogger logger)
        {
            this.pathResolverFactory = pathResolverFactory;
            this.environmentFolder = environmentFolder;
            this.shortcutDataItems = shortcutDataItems;
            this.logger = logger;
        }

        #region Implementation of ISolutionPartParser<IPowerPointRibbon>

        public int Dependencies
        {
            get { return ParsingDependencies.DependsOnShortcuts; }
        }

        public object Parse(XDocument solutionFileDocument, string solutionLoadPath, string locationType)
        {
            AbsoluteFolderPath resolvedRibbonPath = GetResolvedRibbonPathOrNull(solutionFileDocument, locationType);
            if (resolvedRibbonPath == null)
            {
                return PowerPointRibbon.Empty;
            }

            // The subfolder is appended after resolution; for example, a resolved C:\Sol\Ribbon
            // becomes C:\Sol\Ribbon\PowerPoint.
            return PowerPointRibbon.Create(System.IO.Path.Combine((string)resolvedRibbonPath, PowerPointRibbonSubFolder));
        }

        private AbsoluteFolderPath GetResolvedRibbonPathOrNull(XDocument solutionFile, string locationType)
        {
            // SingleOrDefault returns null when there is no ribbon item and throws if the document
            // has several.
            XElement ribbonDataItemRoot = solutionFile.GetDataItemsOfType("OawRibbon").SingleOrDefault();
            if (ribbonDataItemRoot == null)
            {
                logger.LogNoPowerPointRibbonDefinitionsFound();
                return null;
            }

            // The raw string is converted to ShortcutPath and checked through Value. A blank value
            // means the location has no path, so the primary one is tried.
            var ribbonPath = (ShortcutPath) GetFullPathOfDataItemElement(ribbonDataItemRoot, locationType);
            if (string.IsNullOrWhiteSpace(ribbonPath.Value))
                ribbonPath = (ShortcutPath) GetFullPathOfDataItemElement(ribbonDataItemRoot, SolutionLocations.Primary);

            return
                pathResolverFactory
                    .Create(environmentFolder, shortcutDataItems.Resolve().ToCustomShortcuts())
                    .Resolve((string)ribbonPath)
                    .ResolvedPath.AsAbsoluteFolderPath;
        }

        #endregion
    }

    /// <summary>
    /// Logs at debug level only; after this message the caller continues with
    /// PowerPointRibbon.Empty.
    /// </summary>
    public static class PowerPointRibbonsLogExtensionMethods
    {
        public static void LogNoPowerPointRibbonDefinitionsFound(this ILogger logger)
        {
            logger.Debug("No PowerPoint ribbon definitions found in solution file.");
        }
    }
}
