/*
 * Binds the named-endpoint details formatter to DocumentVariable, passing "DocumentVariable" and
 * "DocumentVariables" to the base.
 */
using Melrotra.Dcml.Reporting;
using Melrotra.Documents.DataEndpoints.DocumentVariables;

namespace Melrotra.Dcml.DataEndpoints.DocumentVariables
{
    public class DocumentVariablesDetailsFormatter : NamedDataEndpointDetailsFormatter<DocumentVariable>
    {
        public DocumentVariablesDetailsFormatter() : base("DocumentVariable", "DocumentVariables")
        {
        }
    }
}
