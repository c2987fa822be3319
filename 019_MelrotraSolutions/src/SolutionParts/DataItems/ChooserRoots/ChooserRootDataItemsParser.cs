/*
 * Builds the chooser root collection from every OawChooserRoot data item in the solution XML. For
 * each element it reads the id and label and takes the path for the requested location type,
 * falling back to the primary location. It resolves that path to an absolute folder path through a
 * resolver built from the environment folder and the solution's shortcuts. It then hands the
 * element and the new model to LoadChooserRootDataItem before adding the model. Because Parse
 * resolves the shortcut part, it reports a dependency on shortcuts.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using Appccelerate.IO;
using Melrotra.IO.PathResolving;
using Melrotra.IO.PathResolving.Resolving;
using Melrotra.Solutions.SolutionParts.DataItems.Shortcuts;
using Melrotra.Solutions.Loading;

namespace Melrotra.Solutions.SolutionParts.DataItems.ChooserRoots
{
    public class ChooserRootDataItemsParser : DataItemParser, ISolutionPartParser<IChooserRootDataItems>
    {
        private readonly IPathResolverFactory pathResolverFactory;
        private readonly IEnvironmentFolder environmentFolder;

        private readonly SolutionContainerDependency
            <Melrotra.Solutions.SolutionParts.DataItems.Shortcuts.IShortcutDataItems> shortcutDataItems;

        public ChooserRootDataItemsParser(
            IPathResolverFactory pathResolverFactory,
            IEnvironmentFolder environmentFolder,
            SolutionContainerDependency<Shortcuts.IShortcutDataItems> shortcutDataItems)
        {
            this.pathResolverFactory = pathResolverFactory;
            this.environmentFolder = environmentFolder;
            this.shortcutDataItems = shortcutDataItems;
        }

        #region Implementation of ISolutionPartParser<IChooserRootDataItems>

        public int Dependencies
        {
            get { return ParsingDependencies.DependsOnShortcuts; }
        }

        public object Parse(XDocument solutionFileDocument, string solutionLoadPath, string locationType)
        {
            IEnumerable<XElement> chooserRootDataItems =
                solutionFileDocument.GetDataItemsOfType("OawChooserRoot");

            var chooserRootCollectionDataItem = new ChooserRootDataItems();

            foreach (XElement chooserRootDataItem in chooserRootDataItems)
            {
                string idName = GetIdNameOfDataItemElement(chooserRootDataItem);
                string label = GetLabelOfDataItemElement(chooserRootDataItem);
                string fullPath = GetFullPathOfDataItemElement(chooserRootDataItem, locationType);

                // An empty or whitespace path for the requested location counts as not configured,
                // so the primary location's path is used instead. No check follows, so an empty
                // primary path also reaches the resolver.
                if (string.IsNullOrWhiteSpace(fullPath))
                {
                    fullPath = GetFullPathOfDataItemElement(
                        chooserRootDataItem, SolutionLocations.Primary);
                }

                // A fresh resolver is created for each element and shortcutDataItems.Resolve() is
                // called each time, so the shortcut part must be available while this loop runs.
                AbsolutePath absolutePath = this.pathResolverFactory.Create(
                    this.environmentFolder, this.shortcutDataItems.Resolve().ToCustomShortcuts())
                                                .Resolve(fullPath).ResolvedPath;

                var chooserRootDataItemModel = new ChooserRootDataItem(
                    idName, label, absolutePath.AsAbsoluteFolderPath);

                // The model is passed by ref, so the called method may replace the instance; the
                // item added is whatever the variable holds afterwards.
                LoadChooserRootDataItem(
                    chooserRootDataItem, ref chooserRootDataItemModel);

                chooserRootCollectionDataItem.ModifiableChooserRoots.Add(chooserRootDataItemModel);
            }

            return chooserRootCollectionDataItem; // readonly result
        }

        #endregion
    }
}
