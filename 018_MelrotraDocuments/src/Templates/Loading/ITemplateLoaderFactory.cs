/*
 * Creates a template loader that uses the given path resolver and statement metadata.
 */
using Melrotra.IO.PathResolving.Resolving;

namespace Melrotra.Documents.Templates.Loading
{
  public interface ITemplateLoaderFactory
  {
    ITemplateLoader Create(
      IPathResolver pathResolver,
      StatementMetadata statementMetadata);
  }
}
