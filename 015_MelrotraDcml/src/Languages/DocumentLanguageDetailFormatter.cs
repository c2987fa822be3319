/*
 * Turns a language processing event into a Language element for the StatementDetails report
 * section. The element holds a fixed Ok state and the culture name of the event's language.
 */
using Melrotra.Documents.Reporting;
using Melrotra.Dcml.Reporting;
using System;
using System.Xml.Linq;

namespace Melrotra.Dcml.Languages
{
    public class DocumentLanguageDetailFormatter : IEventReportFormatter
    {
        public Type GetFormattableEventType()
        {
            return typeof(DocumentLanguageProcessingEvent);
        }

        public string GetTargetSection()
        {
            return "StatementDetails";
        }

        public XElement Format(IProcessingEvent processingEvent)
        {
            // The cast throws InvalidCastException if this is handed any event other than the type
            // that GetFormattableEventType names.
            var documentLanguageProcessingEvent = (DocumentLanguageProcessingEvent)processingEvent;
            return new XElement(
                "Language",
                new XElement("State", "Ok"),
                new XElement("Name", documentLanguageProcessingEvent.Language.CultureInfo.Name));
        }
    }
}
