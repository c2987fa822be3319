namespace Melrotra.EdcServer.TestClient
{
  /// <summary>
  /// Topic names for the event broker, shared by the publishers and subscribers of newly obtained
  /// tokens.
  /// </summary>
  public static class EventTopics
  {
    public const string NewOrderToken = "topic://NewOrderToken";
    public const string NewInstructionToken = "topic://NewInstructionToken";
    public const string NewFileToken = "topic://NewFileToken";
    public const string NewTrafficItem = "topic://NewTrafficItem";
    public const string NewTemplateFileName = "topic://NewTemplateFileName";
  }
}
