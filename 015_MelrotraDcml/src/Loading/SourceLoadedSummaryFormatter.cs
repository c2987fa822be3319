/*
 * Formats a source-loaded event for the StatementSummary section as a LoadSource element whose
 * only content is the event's state.
 */
using Melrotra.Documents.Loading;
using Melrotra.Documents.Reporting;
using Melrotra.Dcml.Reporting;
using System;
using System.Xml.Linq;

namespace Melrotra.Dcml.Loading
{
    public class SourceLoadedSummaryFormatter : IEventReportFormatter
    {
        public Type GetFormattableEventType()
        {
            return typeof(SourceLoadedProcessingEvent);
        }

        public string GetTargetSection()
        {
            return "StatementSummary";
        }

        public XElement Format(IProcessingEvent processingEvent)
        {
            // Uses only State from the interface, so no cast is needed.
            return new XElement("LoadSource", processingEvent.State);
        }
    }
}
