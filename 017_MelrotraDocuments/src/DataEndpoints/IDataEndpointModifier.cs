/*
 * Writes a string value to the data endpoint named by an identifier.
 */
namespace Melrotra.Documents.DataEndpoints
{
    public interface IDataEndpointModifier<in TDataEndpointIdentifier>
    {
        void Update(TDataEndpointIdentifier identifier, string value);
    }
}
