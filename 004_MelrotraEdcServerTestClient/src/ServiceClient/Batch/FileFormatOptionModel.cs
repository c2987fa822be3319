/*
 * Immutable encoding choice that pairs the value passed to Encoding.GetEncoding with a display
 * label.
 */
namespace Melrotra.EdcServer.TestClient.ServiceClient.Batch
{
  public class FileFormatOptionModel
  {
    public FileFormatOptionModel(string value, string label)
    {
      this.Label = label;
      this.Value = value;
    }

    public string Value { get; private set; }

    public string Label { get; private set; }
  }
}
