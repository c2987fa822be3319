/*
 * Formats a source-loaded event for the StatementDetails section as a LoadSource element holding
 * the event's state and source name.
 */
using Melrotra.Documents.Loading;
using Melrotra.Documents.Reporting;
using Melrotra.Dcml.Reporting;
using System;
using System.Xml.Linq;

namespace Melrotra.Dcml.Loading
{
    public class SourceLoadedDetailFormatter : IEventReportFormatter
    {
        public Type GetFormattableEventType()
        {
            return typeof(SourceLoadedProcessingEvent);
        }

        public string GetTargetSection()
        {
            return "StatementDetails";
        }

        public XElement Format(IProcessingEvent processingEvent)
        {
            // The cast throws InvalidCastException for any event type other than
            // SourceLoadedProcessingEvent.
            var sourceLoadedProcessingEvent = (SourceLoadedProcessingEvent) processingEvent;

            // The state is read from the event and not fixed, so whatever state the event carries
            // is reported.
            return new XElement(
                "LoadSource",
                new XElement("State", sourceLoadedProcessingEvent.State),
                new XElement("Name", sourceLoadedProcessingEvent.Source));
        }
    }
}
