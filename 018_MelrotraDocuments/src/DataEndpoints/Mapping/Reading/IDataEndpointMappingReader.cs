/*
 * Reads conditional mappings from a source the implementation holds and returns them as a
 * read-only collection.
 */
using System.Collections.Generic;
using Melrotra.Documents.DataEndpoints.Mappings;

namespace Melrotra.Documents.DataEndpoints.Mapping.Reading
{
  public interface IDataEndpointMappingReader
  {
    IReadOnlyCollection<ConditionalMapping> Read();
  }
}
