/*
 * Binds AsposeBuiltInDocumentPropertyModifier to itself and registers it with the global event
 * broker, which wires its published event.
 */
namespace Melrotra.Documents.DataEndpoints.BuiltInDocumentProperties;

using Ninject.Extensions.AppccelerateEventBroker;
using Ninject.Modules;

public class AsposeBuiltInDocumentPropertyModifierModule : NinjectModule
{
	public override void Load() => Bind<AsposeBuiltInDocumentPropertyModifier>().ToSelf().RegisterOnGlobalEventBroker();
}
