/*
 * Collects XML database entries in one list, read through XmlDatabases and filled through
 * ModifiableXmlDatabases; both share that list.
 */
using System.Collections.Generic;
namespace Melrotra.Solutions.SolutionParts.DataItems.XmlDatabases
{
    public class XmlDataItems : IXmlDataItems
    {
        private readonly List<XmlDataItem> xmlDatabases = new List<XmlDataItem>();
        
        public IEnumerable<XmlDataItem> XmlDatabases => xmlDatabases;

        
        public IList<XmlDataItem> ModifiableXmlDatabases => xmlDatabases;
    }
}
