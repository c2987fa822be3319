/*
 * Binds AsposeCustomDocumentPropertyModifier to itself and registers it with the global event
 * broker, which wires its published event.
 */
namespace Melrotra.Documents.DataEndpoints.CustomDocumentProperties;

using Ninject.Extensions.AppccelerateEventBroker;
using Ninject.Modules;

public class AsposeCustomDocumentPropertyModifierModule : NinjectModule
{
	public override void Load() => Bind<AsposeCustomDocumentPropertyModifier>().ToSelf().RegisterOnGlobalEventBroker();
}
