/*
 * Data endpoint for one element of a custom XML part, identified by a namespace plus an XPath
 * expression and carrying the value to write there.
 */
namespace Melrotra.Documents.DataEndpoints.CustomXmlParts
{
    public class CustomXmlPart : DataEndpoint<XPathDataEndpointIdentifier>
    {
        public CustomXmlPart(string namespaceName, string xpathExpression, string value) : base(
                new XPathDataEndpointIdentifier(namespaceName, xpathExpression), value)
        {
        }

        public string NamespaceName => Identifier.NamespaceName;
        public string XPathExpression => Identifier.XPathExpression;
    }
}
