/*
 * Data endpoint for a document variable, identified only by its name and carrying the value to
 * assign.
 */
namespace Melrotra.Documents.DataEndpoints.DocumentVariables
{
    public class DocumentVariable : DataEndpoint<NameDataEndpointIdentifier>
    {
        public DocumentVariable(string name, string value) : base(new NameDataEndpointIdentifier(name), value)
        {
        }

        public string Name => Identifier.Name;
    }
}
