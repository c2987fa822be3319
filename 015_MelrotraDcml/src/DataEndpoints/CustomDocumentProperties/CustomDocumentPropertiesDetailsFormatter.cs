/*
 * Binds the named-endpoint details formatter to CustomDocumentProperty, passing
 * "CustomDocumentProperty" and "CustomDocumentProperties" to the base.
 */
using Melrotra.Dcml.Reporting;
using Melrotra.Documents.DataEndpoints.CustomDocumentProperties;

namespace Melrotra.Dcml.DataEndpoints.CustomDocumentProperties
{
    public class CustomDocumentPropertiesDetailsFormatter : NamedDataEndpointDetailsFormatter<CustomDocumentProperty>
    {
        public CustomDocumentPropertiesDetailsFormatter() : base("CustomDocumentProperty", "CustomDocumentProperties")
        {
        }
    }
}
