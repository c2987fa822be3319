/*
 * Binds the named-endpoint details formatter to BuiltInDocumentProperty, passing
 * "BuiltInDocumentProperty" and "BuiltInDocumentProperties" to the base.
 */
using Melrotra.Dcml.Reporting;
using Melrotra.Documents.DataEndpoints.BuiltInDocumentProperties;

namespace Melrotra.Dcml.DataEndpoints.BuiltInDocumentProperties
{
    public class BuiltInDocumentPropertiesDetailsFormatter : NamedDataEndpointDetailsFormatter<BuiltInDocumentProperty>
    {
        public BuiltInDocumentPropertiesDetailsFormatter() : base("BuiltInDocumentProperty", "BuiltInDocumentProperties")
        {
        }
    }
}
