/*
 * A set of data endpoint mappings, exposed as a sequence of conditional mappings.
 */
using System.Collections.Generic;

namespace Melrotra.Documents.DataEndpoints.Mappings
{
    public interface IDataEndpointMappings
    {
        IEnumerable<ConditionalMapping> ConditionalMappings { get; }
    }
}
