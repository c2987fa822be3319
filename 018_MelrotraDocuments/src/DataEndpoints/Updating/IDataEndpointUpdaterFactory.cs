/*
 * Creates an endpoint updater bound to one wrapped Aspose.Words document and a StatementMetadata
 * value.
 */
using Aspose.Words;

namespace Melrotra.Documents.DataEndpoints.Updating
{
  public interface IDataEndpointUpdaterFactory
  {
    IDataEndpointUpdater Create(
      RuntimeContainerDependency<Document> document,
      StatementMetadata statementMetadata);
  }
}
