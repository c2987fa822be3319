/*
 * Data endpoint for a built-in document property, keyed by a name identifier and carrying a string
 * value.
 */
namespace Melrotra.Documents.DataEndpoints.BuiltInDocumentProperties
{
    public class BuiltInDocumentProperty : DataEndpoint<NameDataEndpointIdentifier>
    {
        public BuiltInDocumentProperty( string name, string value ) : base( new NameDataEndpointIdentifier( name ), value )
        {
        }

        public string Name => Identifier.Name;
    }
}
