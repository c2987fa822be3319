/*
 * Endpoint detail formatter for endpoints identified by name: each event element gets a Name child
 * after its State.
 */
using System.Xml.Linq;
using Melrotra.Documents.DataEndpoints;
using Melrotra.Documents.Reporting;

namespace Melrotra.Dcml.Reporting
{
    public class NamedDataEndpointDetailsFormatter<TDataEndpoint> : DataEndpointDetailsFormatter<TDataEndpoint, NameDataEndpointIdentifier>
        where TDataEndpoint : DataEndpoint<NameDataEndpointIdentifier>
    {
        public NamedDataEndpointDetailsFormatter(string parentTagName, string groupTagName)
            : base(parentTagName, groupTagName)
        {
        }
        
        protected override void AddEndpointIdentifier(IProcessingEvent processingEvent, XElement parentElement)
        {
            // The direct cast throws InvalidCastException if an event of another type reaches this
            // method; the matching type is the one the base class reports from
            // GetFormattableEventType.
            var @event = (DataEndpointProcessingEvent<TDataEndpoint, NameDataEndpointIdentifier>)processingEvent;

            parentElement.Add(
                new XElement("Name", @event.Identifier.Name)
            );
        }
    }
}
