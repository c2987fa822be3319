/*
 * Data endpoint whose identifier is always the constant View, so only its source differs.
 */
namespace Melrotra.Documents.DataEndpoints.Views
{
    public class View : DataEndpoint<EmptyDataEndpointIdentifier>
    {
        public View( string source ) : base( new EmptyDataEndpointIdentifier( "View" ), source )
        {
        }
    }
}
