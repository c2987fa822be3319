using Aspose.Words;
using Melrotra.Functions.Replacing;
using Melrotra.IO.PathResolving.Resolving;

namespace Melrotra.Documents.Pictures.Updating
{
  public interface IPicturesUpdaterFactory
  {
    /// <summary>
    /// Text functions are replaced using the given replacer, and paths are resolved with the path
    /// resolver.
    /// </summary>
    IPicturesUpdater Create(
      RuntimeContainerDependency<Document> document,
      ITextFunctionReplacer textFunctionReplacer,
      IPathResolver pathResolver);
  }
}
