/*
 * Lists three content kinds: plain text, JSON object and XML object.
 */
namespace Melrotra.EdcServer.TestClient.ServiceConsumer
{
  public enum ContentType
  {
    PlainText,
    JsonObject,
    XmlObject
  }
}
