/*
 * Writes a supplied set of data endpoint mappings.
 */
namespace Melrotra.Documents.DataEndpoints.Mappings
{
    public interface IDataEndpointMappingWriter
    {
        void Write(IDataEndpointMappings mappings);
    }
}
