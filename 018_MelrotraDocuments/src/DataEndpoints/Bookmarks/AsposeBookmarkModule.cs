/*
 * Binds IBookmarkValueReader to AsposeBookmarkValueReader and creates a new reader for every
 * resolution.
 */
namespace Melrotra.Documents.DataEndpoints.Bookmarks;

using Ninject.Modules;

public class AsposeBookmarkModule : NinjectModule
{
	public override void Load() => Bind<IBookmarkValueReader>().To<AsposeBookmarkValueReader>().InTransientScope();
}
