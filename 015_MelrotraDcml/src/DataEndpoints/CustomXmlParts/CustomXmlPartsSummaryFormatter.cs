using Melrotra.Dcml.Reporting;
using Melrotra.Documents.DataEndpoints;
using Melrotra.Documents.DataEndpoints.CustomXmlParts;

namespace Melrotra.Dcml.DataEndpoints.CustomXmlParts
{
    /// <summary>
    /// Binds the summary aggregator to custom XML part processing events keyed by
    /// XPathDataEndpointIdentifier, passing "StatementSummary" and "CustomXmlParts".
    /// </summary>
    public class CustomXmlPartsSummaryFormatter : ProcessingEventSummaryAggregatorFormatter<DataEndpointProcessingEvent<CustomXmlPart, XPathDataEndpointIdentifier>>
    {
        public CustomXmlPartsSummaryFormatter() : base("StatementSummary", "CustomXmlParts")
        {
        }
    }
}
