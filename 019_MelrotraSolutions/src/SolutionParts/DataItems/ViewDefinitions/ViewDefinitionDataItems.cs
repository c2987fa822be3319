/*
 * Keeps view definitions keyed and sorted by Id, so ViewDefinitions enumerates them in key order.
 */
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
namespace Melrotra.Solutions.SolutionParts.DataItems.ViewDefinitions
{
    [UsedImplicitly]
    public class ViewDefinitionDataItems : IViewDefinitionDataItems
    {
        private readonly SortedDictionary<string, ViewDefinitionDataItem> viewDefinitionDataItemsDictionary;


        public ViewDefinitionDataItems()
        {
            viewDefinitionDataItemsDictionary = new SortedDictionary<string, ViewDefinitionDataItem>();
        }


        public IEnumerable<ViewDefinitionDataItem> ViewDefinitions => viewDefinitionDataItemsDictionary.Values.AsEnumerable();


        public void AddViewDefinition(ViewDefinitionDataItem viewDefinitionDataItem)
        {
            // Indexer assignment replaces any entry with the same Id, so the last one added wins.
            // For example, two files named Report.orvw in different roots leave a single entry.
            viewDefinitionDataItemsDictionary[viewDefinitionDataItem.Id] = viewDefinitionDataItem;
        }
    }
}
