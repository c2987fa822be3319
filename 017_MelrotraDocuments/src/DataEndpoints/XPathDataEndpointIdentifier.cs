/*
 * Identifies an endpoint by an XPath expression within a namespace.
 */
namespace Melrotra.Documents.DataEndpoints
{
    public class XPathDataEndpointIdentifier : DataEndpointIdentifier
    {
        public XPathDataEndpointIdentifier(string namespaceName, string xpathExpression)
        {
            NamespaceName = namespaceName;
            XPathExpression = xpathExpression;
        }

        public virtual string NamespaceName { get; private set; }

        public virtual string XPathExpression { get; private set; }

        /// <summary>
        /// Expression /a/b in namespace urn:x gives "/a/b (urn:x)".
        /// </summary>
        public override string Label => XPathExpression + " (" + NamespaceName + ")";

        /// <summary>
        /// Both the namespace and the expression must match by ordinal string comparison. Null, or
        /// any other identifier type, is unequal.
        /// </summary>
        public override bool Equals(DataEndpointIdentifier other)
        {
            var otherAsXPathDataEndpointIdentifier = other as XPathDataEndpointIdentifier;
            return otherAsXPathDataEndpointIdentifier != null
                && NamespaceName == otherAsXPathDataEndpointIdentifier.NamespaceName
                && XPathExpression == otherAsXPathDataEndpointIdentifier.XPathExpression;
        }
    }
}
