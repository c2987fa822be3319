/*
 * Creates a document processor that works with the given translator.
 */
using Melrotra.Translations;

namespace Melrotra.Documents.DocumentProcessing
{
  public interface IDocumentProcessorFactory
  {
    IDocumentProcessor Create(
      ITranslator translator);
  }
}
