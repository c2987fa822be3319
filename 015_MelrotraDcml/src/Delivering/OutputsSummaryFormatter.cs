/*
 * Reuses the base summary aggregator for OutputProcessingEvent events, passing it the names
 * StatementSummary and Outputs.
 */
using Melrotra.Dcml.Reporting;

namespace Melrotra.Dcml.Delivering
{
    public class OutputsSummaryFormatter : ProcessingEventSummaryAggregatorFormatter<OutputProcessingEvent>
    {
        public OutputsSummaryFormatter()
            : base ("StatementSummary", "Outputs")
        {
        }
    }
}
