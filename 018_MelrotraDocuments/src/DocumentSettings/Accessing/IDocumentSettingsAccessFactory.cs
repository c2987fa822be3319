/*
 * Creates a document settings loader and a document settings saver through separate calls, each
 * bound to the wrapped document passed to that call.
 */
using Aspose.Words;

namespace Melrotra.Documents.DocumentSettings.Accessing
{
  public interface IDocumentSettingsAccessFactory
  {
    IDocumentSettingsLoader CreateLoader(
      RuntimeContainerDependency<Document> document);

    IDocumentSettingsSaver CreateSaver(
      RuntimeContainerDependency<Document> document);
  }
}
