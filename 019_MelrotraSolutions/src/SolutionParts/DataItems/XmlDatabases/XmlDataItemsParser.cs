/*
 * Builds the list of XML databases from every OawXML data item in the solution file. For each item
 * it reads the id name and takes the path for the requested location type, or the primary
 * location's path when that is blank. It resolves the path to an absolute file path through the
 * environment folder and the parsed shortcuts. The permission parser later looks up the entry
 * named UserManagement here.
 */
using System.Xml.Linq;
using Appccelerate.IO;
using Melrotra.IO;
using Melrotra.IO.PathResolving;
using Melrotra.IO.PathResolving.Resolving;
using Melrotra.Solutions.SolutionParts.DataItems.Shortcuts;
using Melrotra.Solutions.Loading;
namespace Melrotra.Solutions.SolutionParts.DataItems.XmlDatabases
{
    public class XmlDataItemsParser : DataItemParser, ISolutionPartParser<IXmlDataItems>
    {
        private readonly IPathResolverFactory pathResolverFactory;
        private readonly IEnvironmentFolder environmentFolder;
        private readonly SolutionContainerDependency<IShortcutDataItems> shortcutDataItems;


        public XmlDataItemsParser(
            IPathResolverFactory pathResolverFactory,
            IEnvironmentFolder environmentFolder,
            SolutionContainerDependency<IShortcutDataItems> shortcutDataItems)
        {
            this.pathResolverFactory = pathResolverFactory;
            this.environmentFolder = environmentFolder;
            this.shortcutDataItems = shortcutDataItems;
        }
        

        public int Dependencies => ParsingDependencies.DependsOnShortcuts;


        public object Parse(XDocument solutionFileDocument, string solutionLoadPath, string locationType)
        {
            var xmlDatabaseElements = solutionFileDocument.GetDataItemsOfType("OawXML");
            var xmlDataItems = new XmlDataItems();

            foreach (var xmlDatabaseElement in xmlDatabaseElements)
            {
                var idName = GetIdNameOfDataItemElement(xmlDatabaseElement);
                var pathToXmlDatabase = GetFullPathOfDataItemElement(xmlDatabaseElement, locationType);

                // A blank or missing location-specific path falls back to Primary, so an item that
                // has only a primary path still appears for any location type.
                if (string.IsNullOrWhiteSpace(pathToXmlDatabase))
                {
                    pathToXmlDatabase = GetFullPathOfDataItemElement(xmlDatabaseElement, SolutionLocations.Primary);
                }
                
                var absolutePathToXmlDatabase =
                    pathResolverFactory
                        .Create(environmentFolder, shortcutDataItems.Resolve().ToCustomShortcuts())
                        .Resolve(pathToXmlDatabase)
                        .ResolvedPath;

                // Entries keep document order, and duplicate names are not filtered out.
                xmlDataItems.ModifiableXmlDatabases.Add(new XmlDataItem(idName, absolutePathToXmlDatabase.AsAbsoluteFilePath));
            }

            return xmlDataItems;
        }
    }
}
