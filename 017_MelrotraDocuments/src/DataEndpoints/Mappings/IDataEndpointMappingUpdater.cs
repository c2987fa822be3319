/*
 * Executes a supplied set of data endpoint mappings.
 */
namespace Melrotra.Documents.DataEndpoints.Mappings
{
    public interface IDataEndpointMappingUpdater
    {
        void ExecuteMappings(IDataEndpointMappings dataEndpointMappings);
    }
}
