/*
 * Formats a solution-loaded event as one LoadSolution element holding the event's State, placed in
 * the InstructionSummary section; unlike the aggregate formatters, it handles one event per call.
 */
using System;
using System.Xml.Linq;
using Melrotra.Dcml.Reporting;
using Melrotra.Documents.Reporting;

namespace Melrotra.Dcml.Solutions.Loading
{
    public class SolutionLoadedFormatter:IEventReportFormatter
    {
        public Type GetFormattableEventType()
        {
            return typeof(SolutionLoadedProcessingEvent);
        }
        public string GetTargetSection()
        {
            return "InstructionSummary";
        }
    
        public XElement Format(IProcessingEvent processingEvent)
        {
            return new XElement("LoadSolution", processingEvent.State);
        }
    }
}
