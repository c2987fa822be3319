/*
 * Builds a custom XML part reader bound to one wrapped Aspose.Words document.
 */
using Aspose.Words;

namespace Melrotra.Documents.DocumentStorage
{
  public interface IDocumentCustomXmlPartReaderFactory
  {
    IDocumentCustomXmlPartReader Create(RuntimeContainerDependency<Document> document);
  }
}
