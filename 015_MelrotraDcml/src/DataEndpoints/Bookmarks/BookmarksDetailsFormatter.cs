/*
 * Binds the named-endpoint details formatter to Bookmark, passing "Bookmark" and "Bookmarks" to
 * its base for the work.
 */
using Melrotra.Dcml.Reporting;
using Melrotra.Documents.DataEndpoints.Bookmarks;

namespace Melrotra.Dcml.DataEndpoints.Bookmarks
{
    public class BookmarksDetailsFormatter : NamedDataEndpointDetailsFormatter<Bookmark>
    {
        public BookmarksDetailsFormatter() : base("Bookmark", "Bookmarks")
        {
        }
    }
}
