/*
 * Endpoint detail formatter for endpoints identified by an XPath expression: each event element
 * gets Namespace and XPath children, in that order, after its State.
 */
using System.Xml.Linq;
using Melrotra.Documents.DataEndpoints;
using Melrotra.Documents.Reporting;

namespace Melrotra.Dcml.Reporting
{
    public class XPathDataEndpointDetailsFormatter<TDataEndpoint> : DataEndpointDetailsFormatter<TDataEndpoint, XPathDataEndpointIdentifier>
        where TDataEndpoint : DataEndpoint<XPathDataEndpointIdentifier>
    {
        public XPathDataEndpointDetailsFormatter(string parentTagName, string groupTagName)
            : base(parentTagName, groupTagName)
        {
        }
        
        protected override void AddEndpointIdentifier(IProcessingEvent processingEvent, XElement parentElement)
        {
            // The direct cast throws if an event of another type is passed. A null namespace or
            // expression still produces its element, which is then empty, because XElement ignores
            // null content.
            var @event = (DataEndpointProcessingEvent<TDataEndpoint, XPathDataEndpointIdentifier>)processingEvent;

            parentElement.Add(
                new XElement("Namespace", @event.Identifier.NamespaceName),
                new XElement("XPath", @event.Identifier.XPathExpression)
            );
        }
    }
}
