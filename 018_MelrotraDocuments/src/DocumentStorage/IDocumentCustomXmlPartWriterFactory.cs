/*
 * Builds a custom XML part writer bound to one wrapped Aspose.Words document.
 */
using Aspose.Words;

namespace Melrotra.Documents.DocumentStorage
{
  public interface IDocumentCustomXmlPartWriterFactory
  {
    IDocumentCustomXmlPartWriter Create(RuntimeContainerDependency<Document> document);
  }
}
