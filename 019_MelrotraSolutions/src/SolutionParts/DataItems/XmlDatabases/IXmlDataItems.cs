/*
 * XML data items; SolutionLoaderModule binds this interface to the container's property during
 * loading.
 */
using System.Collections.Generic;

namespace Melrotra.Solutions.SolutionParts.DataItems.XmlDatabases
{
    public interface IXmlDataItems
    {
        IEnumerable<XmlDataItem> XmlDatabases { get; }
    }
}
