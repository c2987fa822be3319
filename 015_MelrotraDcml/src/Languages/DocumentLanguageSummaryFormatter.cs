/*
 * Renders a language processing event for the StatementSummary report section as a Language
 * element whose text is just the event's state.
 */
using Melrotra.Documents.Reporting;
using Melrotra.Dcml.Reporting;
using System;
using System.Xml.Linq;

namespace Melrotra.Dcml.Languages
{
    public class DocumentLanguageSummaryFormatter : IEventReportFormatter
    {
        public Type GetFormattableEventType()
        {
            return typeof(DocumentLanguageProcessingEvent);
        }

        public string GetTargetSection()
        {
            return "StatementSummary";
        }

        public XElement Format(IProcessingEvent processingEvent)
        {
            // State is read through the IProcessingEvent interface, so no cast is needed here.
            return new XElement("Language", processingEvent.State);
        }
    }
}
