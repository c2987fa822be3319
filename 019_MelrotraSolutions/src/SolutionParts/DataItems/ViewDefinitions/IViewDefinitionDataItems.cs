/*
 * Exposes the view definition data items as an enumerable sequence.
 */
using System.Collections.Generic;

namespace Melrotra.Solutions.SolutionParts.DataItems.ViewDefinitions
{
    public interface IViewDefinitionDataItems
    {
        IEnumerable<ViewDefinitionDataItem> ViewDefinitions { get; }
    }
}
