/*
 * Builds the solution roots from every SolutionRoot data item in the solution file. For each item
 * it reads the id and label and takes the path for the requested location type, falling back to
 * the primary location. It resolves that path to an absolute folder through the environment folder
 * and the parsed shortcuts, then records the item's SolutionItem values as allowed items. The view
 * definition parser later reads these roots to decide which folders to scan.
 */
using System.Xml.Linq;
using Appccelerate.IO;
using Melrotra.IO;
using Melrotra.IO.PathResolving;
using Melrotra.IO.PathResolving.Resolving;
using Melrotra.Solutions.SolutionParts.DataItems.Shortcuts;
using Melrotra.Solutions.Loading;
namespace Melrotra.Solutions.SolutionParts.DataItems.SolutionRoots
{
    public class SolutionRootDataItemsParser : DataItemParser, ISolutionPartParser<ISolutionRootDataItems>
    {
        private readonly IPathResolverFactory pathResolverFactory;
        private readonly IEnvironmentFolder environmentFolder;
        private readonly SolutionContainerDependency<IShortcutDataItems> shortcutDataItems;


        public SolutionRootDataItemsParser(
            IPathResolverFactory pathResolverFactory,
            IEnvironmentFolder environmentFolder,
            SolutionContainerDependency<IShortcutDataItems> shortcutDataItems)
        {
            this.pathResolverFactory = pathResolverFactory;
            this.environmentFolder = environmentFolder;
            this.shortcutDataItems = shortcutDataItems;
        }


        /// <summary>
        /// Reports the shortcut dependency, which matches the shortcut data that Parse resolves
        /// through shortcutDataItems.
        /// </summary>
        public int Dependencies => ParsingDependencies.DependsOnShortcuts;

        
        public object Parse(XDocument solutionFileDocument, string solutionLoadPath, string locationType)
        {
            var solutionRootElements = solutionFileDocument.GetDataItemsOfType("SolutionRoot");
            var solutionRootDataItems = new SolutionRootDataItems();

            foreach (var solutionRootElement in solutionRootElements)
            {
                var idName = GetIdNameOfDataItemElement(solutionRootElement);
                var label = GetLabelOfDataItemElement(solutionRootElement);
                var pathToSolutionRoot = GetFullPathOfDataItemElement(solutionRootElement, locationType);
                
                // A blank or missing location-specific path falls back to the Primary location, so
                // a root that has only a primary path still resolves when another location type is
                // requested.
                if (string.IsNullOrWhiteSpace(pathToSolutionRoot))
                {
                    pathToSolutionRoot = GetFullPathOfDataItemElement(solutionRootElement, SolutionLocations.Primary);
                }
                
                // A resolver is created for each root from the environment folder and the current
                // shortcut data.
                var absolutePathToSolutionRoot =
                    pathResolverFactory
                        .Create(environmentFolder, shortcutDataItems.Resolve().ToCustomShortcuts())
                        .Resolve(pathToSolutionRoot)
                        .ResolvedPath;

                // Descendants collects SolutionItem elements at any depth below the data item, not
                // only its direct children.
                var solutionItems = solutionRootElement.Descendants("SolutionItem");
                var solutionRoot = new SolutionRootDataItem(idName, label, absolutePathToSolutionRoot.AsAbsoluteFolderPath);
                
                foreach (var solutionItem in solutionItems)
                {
                    solutionRoot.AddAllowedSolutionItem(solutionItem.Value);
                }

                solutionRootDataItems.AddSolutionRoot(solutionRoot);
            }

            return solutionRootDataItems;
        }
    }
}
