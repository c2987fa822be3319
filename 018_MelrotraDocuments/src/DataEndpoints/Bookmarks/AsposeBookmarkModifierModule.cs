/*
 * Binds AsposeBookmarkModifier to itself and registers it with the global event broker, which
 * wires its published event.
 */
namespace Melrotra.Documents.DataEndpoints.Bookmarks;

using Ninject.Extensions.AppccelerateEventBroker;
using Ninject.Modules;

public class AsposeBookmarkModifierModule : NinjectModule
{
	public override void Load() => Bind<AsposeBookmarkModifier>().ToSelf().RegisterOnGlobalEventBroker();
}
