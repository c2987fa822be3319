/*
 * Builds the XML detail block for data endpoint processing events in a statement report. Format
 * creates one group element and adds a child element per event, each starting with the event's
 * State, after which a subclass adds the children that identify the endpoint. The group and
 * per-event element names come from the constructor, and the target section is fixed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Melrotra.Documents.DataEndpoints;
using Melrotra.Documents.Reporting;

namespace Melrotra.Dcml.Reporting
{
    public abstract class DataEndpointDetailsFormatter<TEndpoint, TIdentifier> : IEventAggregateReportFormatter
        where TEndpoint : DataEndpoint<TIdentifier>
        where TIdentifier : DataEndpointIdentifier
    {
        private readonly string parentTagName;
        private readonly string groupTagName;

        /// <summary>
        /// Called once per event right after the State child is added, so identifier children
        /// always follow State; implementations cast the event to the endpoint event type that
        /// GetFormattableEventType declares.
        /// </summary>
        protected abstract void AddEndpointIdentifier(IProcessingEvent processingEvent, XElement parentElement);

        protected DataEndpointDetailsFormatter(string parentTagName, string groupTagName)
        {
            this.parentTagName = parentTagName;
            this.groupTagName = groupTagName;
        }
        
        public Type GetFormattableEventType()
        {
            return typeof(DataEndpointProcessingEvent<TEndpoint, TIdentifier>);
        }

        public string GetTargetSection()
        {
            return "StatementDetails";
        }

        public XElement Format(IReadOnlyCollection<IProcessingEvent> processingEvents)
        {
            // An empty collection yields null rather than an empty group element.
            if (!processingEvents.Any())
            {
                return null;
            }

            var group = new XElement(groupTagName);

            foreach (var processingEvent in processingEvents)
            {
                var element = new XElement(parentTagName, new XElement("State", processingEvent.State));
                AddEndpointIdentifier(processingEvent, element);
                
                group.Add(element);
            }

            return group;
        }
    }
}
