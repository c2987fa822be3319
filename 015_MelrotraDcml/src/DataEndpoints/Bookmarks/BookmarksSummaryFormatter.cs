/*
 * Binds the summary aggregator to bookmark processing events keyed by NameDataEndpointIdentifier,
 * with "StatementSummary" and "Bookmarks" as base arguments.
 */
using Melrotra.Dcml.Reporting;
using Melrotra.Documents.DataEndpoints;
using Melrotra.Documents.DataEndpoints.Bookmarks;

namespace Melrotra.Dcml.DataEndpoints.Bookmarks
{
    public class BookmarksSummaryFormatter : ProcessingEventSummaryAggregatorFormatter<DataEndpointProcessingEvent<Bookmark, NameDataEndpointIdentifier>>
    {
        public BookmarksSummaryFormatter() : base("StatementSummary", "Bookmarks")
        {
        }
    }
}
