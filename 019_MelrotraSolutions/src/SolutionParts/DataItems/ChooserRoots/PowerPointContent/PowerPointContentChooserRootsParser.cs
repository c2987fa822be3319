/*
 * Builds the PowerPoint content chooser roots from the same OawChooserRoot data items as the
 * general chooser root parser. It keeps only those whose ShowIn element has the CcPowerPoint
 * attribute read as true. Each kept item gets an id, a label and a path resolved the same way,
 * with the primary location as fallback and shortcuts applied. There is no LoadChooserRootDataItem
 * step, so the ShowIn flags of these items remain false. Like the other path-resolving parsers, it
 * depends on shortcuts.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Appccelerate.IO;
using Melrotra.IO.PathResolving;
using Melrotra.IO.PathResolving.Resolving;
using Melrotra.Solutions.SolutionParts.DataItems.Shortcuts;
using Melrotra.Solutions.Loading;

namespace Melrotra.Solutions.SolutionParts.DataItems.ChooserRoots.PowerPointContent
{
    public class PowerPointContentChooserRootsParser : DataItemParser, ISolutionPartParser<IPowerPointContentChooserRoots>
    {
        private readonly IPathResolverFactory pathResolverFactory;
        private readonly IEnvironmentFolder environmentFolder;

        private readonly SolutionContainerDependency
            <Melrotra.Solutions.SolutionParts.DataItems.Shortcuts.IShortcutDataItems> shortcutDataItems;

        public PowerPointContentChooserRootsParser(
            IPathResolverFactory pathResolverFactory,
            IEnvironmentFolder environmentFolder,
            SolutionContainerDependency<Shortcuts.IShortcutDataItems> shortcutDataItems)
        {
            this.pathResolverFactory = pathResolverFactory;
            this.environmentFolder = environmentFolder;
            this.shortcutDataItems = shortcutDataItems;
        }

        #region Implementation of ISolutionPartParser<IPowerPointContentChooserRoots>

        public int Dependencies
        {
            get { return ParsingDependencies.DependsOnShortcuts; }
        }

        public object Parse(XDocument solutionFileDocument, string solutionLoadPath, string locationType)
        {
            IEnumerable<XElement> chooserRootDataItems =
                solutionFileDocument.GetDataItemsOfType("OawChooserRoot");

            var chooserRootCollectionDataItem = new PowerPointContentChooserRoots();

            foreach (XElement chooserRootDataItem in chooserRootDataItems)
            {
                // SingleOrDefault hands null to the check when the element has no ShowIn
                // descendant and throws InvalidOperationException when it has more than one.
                // Descendants searches all depths, not only direct children.
                if (IsPowerPointContentChooserRoot(
                    chooserRootDataItem.Descendants("ShowIn").SingleOrDefault()))
                {
                    string idName = GetIdNameOfDataItemElement(chooserRootDataItem);
                    string label = GetLabelOfDataItemElement(chooserRootDataItem);
                    string fullPath = GetFullPathOfDataItemElement(chooserRootDataItem, locationType);

                    // As in the general parser, an empty or whitespace path for the requested
                    // location falls back to the primary location.
                    if (string.IsNullOrWhiteSpace(fullPath))
                    {
                        fullPath = GetFullPathOfDataItemElement(
                            chooserRootDataItem, SolutionLocations.Primary);
                    }

                    // The resolver and the shortcut list are rebuilt for every kept element.
                    AbsolutePath absolutePath = this.pathResolverFactory.Create(
                        this.environmentFolder, this.shortcutDataItems.Resolve().ToCustomShortcuts())
                                                    .Resolve(fullPath).ResolvedPath;

                    var chooserRootDataItemModel = new ChooserRootDataItem(
                        idName, label, absolutePath.AsAbsoluteFolderPath);

                    chooserRootCollectionDataItem.ModifiableChooserRoots.Add(chooserRootDataItemModel);
                }
            }

            return chooserRootCollectionDataItem; // readonly result
        }

        #endregion

        #region Implementation

        /// <summary>
        /// Reads the CcPowerPoint attribute as a number-encoded boolean through the shared
        /// extension. The element passed in is null when no ShowIn exists.
        /// </summary>
        private static bool IsPowerPointContentChooserRoot(XElement showInElement)
        {
            return showInElement.GetAttributeValueNumberAsBooleanDefaultFalse("CcPowerPoint");
        }

        #endregion
    }
}
