/*
 * Data endpoint for a content control title, keyed by a name identifier and holding the title
 * text.
 */
namespace Melrotra.Documents.DataEndpoints.ContentControlTitles
{
    public class ContentControlTitle : DataEndpoint<NameDataEndpointIdentifier>
    {
        public ContentControlTitle( string name, string value ) : base( new NameDataEndpointIdentifier( name ), value )
        {
        }

        public string Name => Identifier.Name;
    }
}
