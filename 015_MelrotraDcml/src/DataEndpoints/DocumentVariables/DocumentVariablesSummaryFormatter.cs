using Melrotra.Dcml.Reporting;
using Melrotra.Documents.DataEndpoints;
using Melrotra.Documents.DataEndpoints.DocumentVariables;

namespace Melrotra.Dcml.DataEndpoints.DocumentVariables
{
    /// <summary>
    /// Binds the summary aggregator to document variable processing events keyed by
    /// NameDataEndpointIdentifier, passing "StatementSummary" and "DocumentVariables".
    /// </summary>
    public class DocumentVariablesSummaryFormatter : ProcessingEventSummaryAggregatorFormatter<DataEndpointProcessingEvent<DocumentVariable, NameDataEndpointIdentifier>>
    {
        public DocumentVariablesSummaryFormatter() : base("StatementSummary", "DocumentVariables")
        {
        }
    }
}
