/*
 * Turns a set of data endpoint mappings into a sequence of XML elements.
 */
using System.Collections.Generic;
using System.Xml.Linq;

namespace Melrotra.Documents.DataEndpoints.Mappings
{
    public interface IConditionalDataEndpointMappingElementCreator
    {
        IEnumerable<XElement> CreateElements(IDataEndpointMappings mappings);
    }
}
