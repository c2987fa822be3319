/*
 * Parses the conditional mappings under a formulas element into a read-only collection.
 */
using System.Collections.Generic;
using System.Xml.Linq;

namespace Melrotra.Documents.DataEndpoints.Mappings
{
    public interface IConditionalDataEndpointMappingReader
    {
        IReadOnlyCollection<ConditionalMapping> Read(XElement formulasElement);
    }
}
