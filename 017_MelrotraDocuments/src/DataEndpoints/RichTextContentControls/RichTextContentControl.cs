/*
 * A rich text content control data endpoint, identified by name, that carries a value string.
 */
namespace Melrotra.Documents.DataEndpoints.RichTextContentControls
{
  public class RichTextContentControl : DataEndpoint<NameDataEndpointIdentifier>
  {
    public RichTextContentControl(string name, string value) : base(new NameDataEndpointIdentifier(name), value)
    {
    }

    public string Name => Identifier.Name;
  }
}
