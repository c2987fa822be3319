/*
 * Data endpoint for one field of a named master property, with the name and field kept in a
 * MasterPropertyDataEndpointIdentifier alongside the value.
 */
using Melrotra.MasterProperties;

namespace Melrotra.Documents.DataEndpoints.MasterProperties.Mapping
{
    public class MasterProperty : DataEndpoint<MasterPropertyDataEndpointIdentifier>
    {
        public MasterProperty(string name, string field, string value) : base(new MasterPropertyDataEndpointIdentifier(name, field), value)
        {
        }

        public string Name => Identifier.Name;
        public string Field => Identifier.Field;
    }
}
