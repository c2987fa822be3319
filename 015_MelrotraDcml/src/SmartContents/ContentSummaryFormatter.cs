/*
 * Two report formatters for SmartContent loading events. The detail formatter lists each event's
 * State and Id under a Contents element in the StatementDetails section. The summary formatter
 * reuses the generic per-state counter for the StatementSummary section.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Melrotra.Dcml.Reporting;
using Melrotra.Documents.Reporting;
using Melrotra.Documents.SmartContents;


namespace Melrotra.Dcml.SmartContents
{
    public class SmartContentDetailsFormatter : IEventAggregateReportFormatter
    {
        public System.Type GetFormattableEventType()
        {
            return typeof(SmartContentLoadingProcessingEvent);
        }
        public string GetTargetSection()
        {
            return "StatementDetails";
        }
    
        public XElement Format(IReadOnlyCollection<IProcessingEvent> processingEvents)
        {
            if (!processingEvents.Any())
            {
                return null;
            }
    
            var contents = new XElement("Contents");
    
            // The explicit type in the foreach casts every item, so an event of any other type
            // throws InvalidCastException instead of being skipped.
            foreach (SmartContentLoadingProcessingEvent processingEvent in processingEvents)
            {
                var content = new XElement(
                    "Content",
                        new XElement("State", processingEvent.State),
                        new XElement("Id", processingEvent.Id));
    
                contents.Add(content);
            }
    
            return contents;
        }
    }
    
    public class SmartContentsSummaryFormatter : ProcessingEventSummaryAggregatorFormatter<SmartContentLoadingProcessingEvent>
    {
        /// <summary>
        /// The element name Contents matches the one the detail formatter uses, but the two go to
        /// different sections.
        /// </summary>
        public SmartContentsSummaryFormatter() : base("StatementSummary", "Contents")
        {
        }
    }
}
