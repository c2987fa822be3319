/*
 * Runs the conditional data endpoint mapping update without arguments or result.
 */
namespace Melrotra.Documents.DataEndpoints.Mappings
{
    public interface IConditionalDataEndpointMappingUpdater
    {
        void Execute();
    }
}
