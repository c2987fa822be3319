/*
 * Filters the data items of a solution file by type, so each parser can pick out only its own kind
 * of entry.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
namespace Melrotra.Solutions.SolutionParts.DataItems
{
    public static class DataItemParsingExtensionMethods
    {
        private const string NameAttributeName = "Name";


        /// <summary>
        /// Returns null when the document root is not DataDefinitionTable; a DataItem without a
        /// Type child or Name attribute never matches.
        /// </summary>
        public static IEnumerable<XElement> GetDataItemsOfType(this XDocument solutionFile, string dataItemType)
        {
            return
                solutionFile.Element("DataDefinitionTable")?
                    .Elements("DataItem")
                    .Where(dataItem => dataItem.Element("Type")?.Attribute(NameAttributeName)?.Value == dataItemType);
        }
    }
}
