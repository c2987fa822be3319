/*
 * Loads a rich-text content file named by a shortcut path into an Aspose.Words document. The path
 * is resolved to an absolute file path and checked for existence, then the file is read through
 * the file system abstraction. The extractor turns it into a document, and document functions in
 * it are replaced. A path that cannot be resolved or a file that does not exist is logged and
 * gives a not-loaded result instead of a document.
 */
using Melrotra.Documents.ContentDocumentFunctions.Replacing;
using Melrotra.IO;
using Melrotra.IO.PathResolving.Resolving;
using Melrotra.Logging;
using Appccelerate.IO;

namespace Melrotra.Documents.DataEndpoints.RichTextContentControls.Mapping.RichTextContentInDocument.Loading
{
  public class RichTextContentInDocumentLoader
    : IRichTextContentInDocumentLoader
  {
    public RichTextContentInDocumentLoader(IPathResolver pathResolver, IContentDocumentFunctionReplacer contentDocumentFunctionReplacer, ContentFromRichTextExtractor contentFromRichTextExtractor, ILogger logger, IFileSystem fileSystem)
    {
      this.pathResolver = pathResolver;
      this.contentDocumentFunctionReplacer = contentDocumentFunctionReplacer;
      this.contentFromRichTextExtractor = contentFromRichTextExtractor;
      this.logger = logger;
      this.fileSystem = fileSystem;
    }

    public LoadResult<Aspose.Words.Document> Load(ShortcutPath contentFilePath)
    {
      var resolveResult = pathResolver.Resolve(contentFilePath);
      // A failed resolve has no usable path, so it must stop here before the path is used below.
      if (!resolveResult.Resolved)
      {
        logger.LogContentFilePathCannotBeResolved(contentFilePath);
        return LoadResult<Aspose.Words.Document>.CreateNotLoaded();
      }

      AbsoluteFilePath contentFileAbsoluteFilePath = resolveResult.ResolvedPath.AsAbsoluteFilePath;
      if (!fileSystem.FileExists(contentFileAbsoluteFilePath))
      {
        logger.LogContentFileDoesNotExist(contentFileAbsoluteFilePath);
        return LoadResult<Aspose.Words.Document>.CreateNotLoaded();
      }

      var file = fileSystem.LoadFrom(contentFileAbsoluteFilePath);
      Aspose.Words.Document result = contentFromRichTextExtractor.Extract(file);
      // Runs after extraction on the same document object that is then returned as the loaded
      // result.
      contentDocumentFunctionReplacer.ReplaceDocumentFunctionsIn(result);

      return LoadResult<Aspose.Words.Document>.CreateLoaded(result);
    }

    private readonly IPathResolver pathResolver;
    private readonly IContentDocumentFunctionReplacer contentDocumentFunctionReplacer;
    private readonly ContentFromRichTextExtractor contentFromRichTextExtractor;
    private readonly ILogger logger;
    private readonly IFileSystem fileSystem;
  }
}
