/*
 * Turns a statement's collected output events into an XML fragment for the StatementDetails report
 * section. Format groups the events by view and nests them as Outputs, Output, Targets and Target
 * elements. For example, the events (a.pdf, view V, Ok, method M) and (b.docx, view V, Warning, no
 * method) become one Output with View V and two Targets, and the second Target's Delivery has a
 * State but no Method.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Melrotra.Dcml.Reporting;
using Melrotra.Documents.Reporting;

namespace Melrotra.Dcml.Delivering
{
    public class OutputDetailsFormatter : IEventAggregateReportFormatter
    {
        public Type GetFormattableEventType()
        {
            return typeof(OutputProcessingEvent);
        }

        public string GetTargetSection()
        {
            return "StatementDetails";
        }

        public XElement Format(IReadOnlyCollection<IProcessingEvent> processingEvents)
        {
            // An empty collection yields null rather than an empty Outputs element.
            if (!processingEvents.Any())
            {
                return null;
            }

            var targetElement = new XElement("Outputs");

            // Cast requires every event to be an OutputProcessingEvent and throws otherwise;
            // GroupBy keeps views in order of first appearance and keeps each view's events in
            // their original order.
            var views = processingEvents.Cast<OutputProcessingEvent>().GroupBy(e => e.View);
            foreach (var view in views)
            {
                var viewElement =
                    new XElement("Output", new XElement("View", view.Key));

                var outputTargetsElement = new XElement("Targets");
                foreach (var outputProcessingEvent in view)
                {
                    var outputTargetElement = new XElement(
                        "Target",
                        new XElement("FileName", outputProcessingEvent.FileName),
                        CreateDeliveryElement(outputProcessingEvent));

                    outputTargetsElement.Add(outputTargetElement);
                }

                viewElement.Add(outputTargetsElement);
                targetElement.Add(viewElement);
            }

            return targetElement;
        }

        private static XElement CreateDeliveryElement(OutputProcessingEvent outputProcessingEvent)
        {
            var deliveryElement = new XElement("Delivery", new XElement("State", outputProcessingEvent.State));

            if (outputProcessingEvent.DeliveryMethod.Set)
            {
                deliveryElement.Add(new XElement("Method", outputProcessingEvent.DeliveryMethod.Value));
            }

            return deliveryElement;
        }
    }
}
