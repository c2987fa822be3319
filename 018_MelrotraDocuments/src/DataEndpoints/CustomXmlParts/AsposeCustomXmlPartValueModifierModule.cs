/*
 * Binds AsposeCustomXmlPartValueModifier to itself and registers it with the global event broker,
 * which wires its published event.
 */
namespace Melrotra.Documents.DataEndpoints.CustomXmlParts;

using Ninject.Extensions.AppccelerateEventBroker;
using Ninject.Modules;

public class AsposeCustomXmlPartValueModifierModule : NinjectModule
{
	public override void Load() => Bind<AsposeCustomXmlPartValueModifier>().ToSelf().RegisterOnGlobalEventBroker();
}
