/*
 * Binds ICustomDocumentPropertyReader to AsposeCustomDocumentPropertyReader and creates a new
 * reader for each resolution.
 */
namespace Melrotra.Documents.DataEndpoints.CustomDocumentProperties;

using Ninject.Modules;

public class AsposeCustomDocumentPropertyReaderModule : NinjectModule
{
	public override void Load() => Bind<ICustomDocumentPropertyReader>().To<AsposeCustomDocumentPropertyReader>().InTransientScope();
}
