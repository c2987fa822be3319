/*
 * Binds the summary aggregator to built-in document property processing events keyed by
 * NameDataEndpointIdentifier, passing "StatementSummary" and "BuiltInDocumentProperties".
 */
using Melrotra.Dcml.Reporting;
using Melrotra.Documents.DataEndpoints;
using Melrotra.Documents.DataEndpoints.BuiltInDocumentProperties;

namespace Melrotra.Dcml.DataEndpoints.BuiltInDocumentProperties
{
    public class BuiltInDocumentPropertiesSummaryFormatter : ProcessingEventSummaryAggregatorFormatter<DataEndpointProcessingEvent<BuiltInDocumentProperty, NameDataEndpointIdentifier>>
    {
        public BuiltInDocumentPropertiesSummaryFormatter() : base("StatementSummary", "BuiltInDocumentProperties")
        {
        }
    }
}
