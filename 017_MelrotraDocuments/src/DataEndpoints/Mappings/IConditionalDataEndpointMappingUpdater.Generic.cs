namespace Melrotra.Documents.DataEndpoints.Mappings
{
    /// <summary>
    /// Runs a conditional mapping into a data endpoint of the given type; resolved by the endpoint and
    /// identifier types of the mapping.
    /// </summary>
    public interface IConditionalDataEndpointMappingUpdater<TDataEndpoint, TDataEndpointIdentifier> : IConditionalDataEndpointMappingUpdater
        where TDataEndpoint : DataEndpoint<TDataEndpointIdentifier>
        where TDataEndpointIdentifier : DataEndpointIdentifier
    {
    }
}
