/*
 * Creates a document loader that uses the given path resolver and statement metadata.
 */
using Melrotra.IO.PathResolving.Resolving;

namespace Melrotra.Documents.Loading
{
  public interface IDocumentLoaderFactory
  {
    IDocumentLoader Create(
      IPathResolver pathResolver,
      StatementMetadata statementMetadata);
  }
}
