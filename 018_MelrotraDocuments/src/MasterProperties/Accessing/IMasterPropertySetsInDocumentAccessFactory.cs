/*
 * Creates a loader and a saver for master property sets in a document, each bound to the wrapped
 * document passed to that call.
 */
using Aspose.Words;

namespace Melrotra.Documents.MasterProperties.Accessing
{
  public interface IMasterPropertySetsInDocumentAccessFactory
  {
    IMasterPropertySetsInDocumentLoader CreateLoader(
      RuntimeContainerDependency<Document> document);

    IMasterPropertySetsInDocumentSaver CreateSaver(
      RuntimeContainerDependency<Document> document);
  }
}
