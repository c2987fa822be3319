/*
 * Defines a summary formatter for SolutionMasterPropertiesLoadedProcessingEvent that only passes
 * two fixed strings to its base class, from which it takes all of its behaviour.
 */
namespace Melrotra.Dcml.MasterProperties.Loading
{
    using Melrotra.Core;
    using Appccelerate.EventBroker;
    using Appccelerate.IO;
    using Melrotra.Dcml.Reporting;
    using Melrotra.Logging;
    using Appccelerate.EventBroker.Handlers;

    public class SolutionMasterPropertiesLoadedFormatter : ProcessingEventSummaryAggregatorFormatter<SolutionMasterPropertiesLoadedProcessingEvent>
    {
        public SolutionMasterPropertiesLoadedFormatter() : base("InstructionSummary", "LoadSolution.MasterProperties")
        {
        }
    }
}
