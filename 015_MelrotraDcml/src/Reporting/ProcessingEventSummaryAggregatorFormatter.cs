/*
 * Summarises the events of one type T as counts per state, for a report section and element name
 * given in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Melrotra.Documents.Reporting;

namespace Melrotra.Dcml.Reporting
{
    public class ProcessingEventSummaryAggregatorFormatter<T>:IEventAggregateReportFormatter where T:IProcessingEvent
    {
        private readonly string targetSection;
        private readonly string elementName;

        public ProcessingEventSummaryAggregatorFormatter(string targetSection, string elementName)
        {
            this.targetSection = targetSection;
            this.elementName = elementName;
        }

        public Type GetFormattableEventType()
        {
            return typeof(T);
        }
        public string GetTargetSection()
        {
            return targetSection;
        }

        public XElement Format(IReadOnlyCollection<IProcessingEvent> processingEvents)
        {
            // OfType keeps only events of type T, so other events passed in are ignored; if none
            // remain the method returns null instead of an element with zero counts.
            var summaryEvents = processingEvents.OfType<T>().ToList();
    
            if (!summaryEvents.Any())
            {
                return null;
            }
    
            var report = new XElement(elementName);

            // States are compared exactly and case-sensitively, and an event with any other state
            // is in none of the three counts; e.g. the states Ok, Ok, Error and Skipped give Ok 2,
            // Warning 0, Error 1.
            int okCount = summaryEvents.Count(e => e.State == "Ok");
            int warningCount = summaryEvents.Count(e => e.State == "Warning");
            int errorCount = summaryEvents.Count(e => e.State == "Error");

            report.Add(new XElement("Ok", okCount));
            report.Add(new XElement("Warning", warningCount));
            report.Add(new XElement("Error", errorCount));
    
            return report;
        }

    }
}
