/*
 * Binds the summary aggregator to custom document property processing events keyed by
 * NameDataEndpointIdentifier, passing "StatementSummary" and "CustomDocumentProperties".
 */
using Melrotra.Dcml.Reporting;
using Melrotra.Documents.DataEndpoints;
using Melrotra.Documents.DataEndpoints.CustomDocumentProperties;

namespace Melrotra.Dcml.DataEndpoints.CustomDocumentProperties
{
    public class CustomDocumentPropertiesSummaryFormatter : ProcessingEventSummaryAggregatorFormatter<DataEndpointProcessingEvent<CustomDocumentProperty, NameDataEndpointIdentifier>>
    {
        public CustomDocumentPropertiesSummaryFormatter() : base("StatementSummary", "CustomDocumentProperties")
        {
        }
    }
}
