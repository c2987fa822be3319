/*
 * Declares the rich text content loader feature: the features it depends on and the Ninject
 * modules it adds to the kernel.
 */
using System.Collections.Generic;
using Melrotra.Documents.ContentDocumentFunctions.Replacing;
using Melrotra.IO;
using Melrotra.Logging;
using Ninject.Features;
using Ninject.Modules;


namespace Melrotra.Documents.DataEndpoints.RichTextContentControls.Mapping.RichTextContentInDocument.Loading
{
  public class RichTextContentInDocumentLoaderFeature : Feature
  {
    /// <summary>
    /// The file system feature and the content document function replacer feature are needed as
    /// well whenever this feature is used.
    /// </summary>
    public override IEnumerable<Feature> NeededFeatures
    {
      get
      {
        yield return new FileSystemFeature();
        yield return new ContentDocumentFunctionReplacerFeature();
      }
    }

    public override IEnumerable<INinjectModule> Modules
    {
      get
      {
        yield return new RichTextContentInDocumentLoaderModule();
        yield return new LoggerModule();
      }
    }
  }
}
