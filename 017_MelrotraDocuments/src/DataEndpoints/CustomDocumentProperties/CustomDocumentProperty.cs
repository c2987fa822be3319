/*
 * Data endpoint for a custom document property, identified by its name and holding a string value.
 */
namespace Melrotra.Documents.DataEndpoints.CustomDocumentProperties
{
    public class CustomDocumentProperty : DataEndpoint<NameDataEndpointIdentifier>
    {
        public CustomDocumentProperty( string name, string value ) : base( new NameDataEndpointIdentifier( name ), value )
        {
        }

        public string Name => Identifier.Name;
    }
}
