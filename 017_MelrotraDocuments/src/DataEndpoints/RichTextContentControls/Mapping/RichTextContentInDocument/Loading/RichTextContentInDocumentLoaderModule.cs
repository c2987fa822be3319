/*
 * Registers the rich text content loader, its Ninject-generated factory and
 * ContentFromRichTextExtractor, all in transient scope.
 */
using Ninject.Extensions.Factory;
using Ninject.Modules;


namespace Melrotra.Documents.DataEndpoints.RichTextContentControls.Mapping.RichTextContentInDocument.Loading
{
  public class RichTextContentInDocumentLoaderModule : NinjectModule
  {
    public override void Load()
    {
      // The factory binding uses a TypeMatchingArgumentInheritanceInstanceProvider for passing
      // factory arguments.
      this.Bind<IRichTextContentInDocumentLoaderFactory>()
        .ToFactory<IRichTextContentInDocumentLoaderFactory>(() => new TypeMatchingArgumentInheritanceInstanceProvider())
        .InTransientScope();

      this.Bind<IRichTextContentInDocumentLoader>()
        .To<RichTextContentInDocumentLoader>()
        .InTransientScope();

      this.Bind<ContentFromRichTextExtractor>()
        .ToSelf()
        .InTransientScope();
    }
  }
}
