// Stand-in for the Ninject.Extensions.AppccelerateEventBroker library, which no package registry serves: only the members this project calls.
namespace Ninject.Extensions.AppccelerateEventBroker;

using Appccelerate.EventBroker;
using Ninject.Modules;

/// <summary>
/// Binds <see cref="IEventBroker"/> to one <see cref="EventBroker"/> per kernel (the global event broker), which
/// <see cref="EventBrokerBindingExtensions.RegisterOnGlobalEventBroker{T}"/> and <c>kernel.Get&lt;IEventBroker&gt;()</c> use.
/// The module keeps the default <see cref="INinjectModule.Name"/> (its type's full name), so however many features
/// yield an instance of it, a kernel loads it once.
/// </summary>
public class EventBrokerModule : NinjectModule
{
    public override void Load()
    {
        this.Bind<IEventBroker>().To<EventBroker>().InSingletonScope();
    }
}
