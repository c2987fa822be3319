/*
 * Binds the XPath-endpoint details formatter to CustomXmlPart, passing "CustomXmlPart" and
 * "CustomXmlParts" to the base.
 */
using Melrotra.Dcml.Reporting;
using Melrotra.Documents.DataEndpoints.CustomXmlParts;

namespace Melrotra.Dcml.DataEndpoints.CustomXmlParts
{
    public class CustomXmlPartsDetailsFormatter : XPathDataEndpointDetailsFormatter<CustomXmlPart>
    {
        public CustomXmlPartsDetailsFormatter() : base("CustomXmlPart", "CustomXmlParts")
        {
        }
    }
}
