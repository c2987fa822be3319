/*
 * Loads an Aspose.Words document from a ShortcutPath and returns it.
 */
using Appccelerate.IO;
using Aspose.Words;

namespace Melrotra.Documents.Loading
{
  public interface IDocumentLoader
  {
    Document Load(ShortcutPath path);
  }
}
