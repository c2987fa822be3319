/*
 * Turns every OawDatabase data item in the solution XML into a DatabaseDataItem with a UId, an
 * IDName and an absolute file path. It uses the path for the requested location type, or the
 * primary location's path when that one is blank. The path is resolved through a resolver built
 * from the environment folder and the solution's shortcuts, which is why this parser depends on
 * shortcuts. MasterPropertyDatabaseDataItemsParser searches the resulting collection by name and
 * by UId.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using Appccelerate.IO;
using Melrotra.IO.PathResolving;
using Melrotra.IO.PathResolving.Resolving;
using Melrotra.Solutions.SolutionParts.DataItems.Shortcuts;
using Melrotra.Solutions.Loading;

namespace Melrotra.Solutions.SolutionParts.DataItems.Databases
{
    public class DatabaseDataItemsParser : DataItemParser, ISolutionPartParser<IDatabaseDataItems>
    {
        private readonly IPathResolverFactory pathResolverFactory;
        private readonly IEnvironmentFolder environmentFolder;

        private readonly SolutionContainerDependency
            <Melrotra.Solutions.SolutionParts.DataItems.Shortcuts.IShortcutDataItems> shortcutDataItems;

        public DatabaseDataItemsParser(
            IPathResolverFactory pathResolverFactory,
            IEnvironmentFolder environmentFolder,
            SolutionContainerDependency<Shortcuts.IShortcutDataItems> shortcutDataItems)
        {
            this.pathResolverFactory = pathResolverFactory;
            this.environmentFolder = environmentFolder;
            this.shortcutDataItems = shortcutDataItems;
        }

        #region Implementation of ISolutionPartParser<IDatabaseDataItems>

        public int Dependencies
        {
            get { return ParsingDependencies.DependsOnShortcuts; }
        }

        public object Parse(XDocument solutionFileDocument, string solutionLoadPath, string locationType)
        {
            IEnumerable<XElement> databaseDataItems = solutionFileDocument.GetDataItemsOfType("OawDatabase");
            var databaseCollectionDataItem = new DatabaseDataItems();
            foreach (XElement databaseDataItem in databaseDataItems)
            {
                // Master property source definitions are matched against this UId.
                string uid = GetUIdOfDataItemElement(databaseDataItem);
                // The IDName becomes the item's Name, and the master property parser finds the
                // item named DocumentProperty through it.
                string idName = GetIdNameOfDataItemElement(databaseDataItem);
                string fullPath = GetFullPathOfDataItemElement(databaseDataItem, locationType);
                if (string.IsNullOrWhiteSpace(fullPath))
                {
                    fullPath = GetFullPathOfDataItemElement(
                        databaseDataItem, SolutionLocations.Primary);
                }

                // The resolved path is taken as a file path here, whereas chooser roots use it as
                // a folder path.
                AbsolutePath absolutePath =
                    this.pathResolverFactory
                        .Create(this.environmentFolder, this.shortcutDataItems.Resolve().ToCustomShortcuts())
                        .Resolve(fullPath).ResolvedPath;
                databaseCollectionDataItem.ModifiableDatabases.Add(
                    new DatabaseDataItem(uid, idName, absolutePath.AsAbsoluteFilePath));
            }

            return databaseCollectionDataItem; // readonly result
        }

        #endregion
    }
}
