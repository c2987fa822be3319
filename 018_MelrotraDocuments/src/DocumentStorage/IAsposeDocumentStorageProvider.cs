/*
 * Stores a formula string into a document, and merges formulas from a source document into a
 * target document.
 */
using Aspose.Words;

namespace Melrotra.Documents.DocumentStorage
{
  public interface IAsposeDocumentStorageProvider
  {
    void StoreFormulas(Document document, string formula);

    void MergeFormulas(Document sourceDocument, Document targetDocument);
  }
}
