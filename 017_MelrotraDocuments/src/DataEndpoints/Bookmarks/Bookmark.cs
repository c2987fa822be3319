/*
 * A bookmark data endpoint, identified by name, that carries a source string.
 */
namespace Melrotra.Documents.DataEndpoints.Bookmarks
{
  public class Bookmark : DataEndpoint<NameDataEndpointIdentifier>
  {
    public Bookmark(string name, string source) : base(new NameDataEndpointIdentifier(name), source)
    {
    }

    public string Name => Identifier.Name;
  }
}
