// Stand-in for the Ninject.Extensions.AppccelerateEventBroker library, which no package registry serves: only the members this project calls.
namespace Ninject.Extensions.AppccelerateEventBroker;

using System.Runtime.CompilerServices;
using Appccelerate.EventBroker;
using Ninject.Syntax;

public static class EventBrokerBindingExtensions
{
    // The broker each live instance was registered on, so that deactivation (also while the kernel is being
    // disposed) unregisters it there without resolving anything from the kernel.
    private static readonly ConditionalWeakTable<object, IEventBroker> RegisteredOn = new ConditionalWeakTable<object, IEventBroker>();

    /// <summary>
    /// Registers each instance the binding activates on the kernel's global <see cref="IEventBroker"/>
    /// (bound by <see cref="EventBrokerModule"/>), and unregisters it from there when it is deactivated.
    /// </summary>
    public static IBindingOnSyntax<T> RegisterOnGlobalEventBroker<T>(this IBindingOnSyntax<T> syntax)
    {
        syntax.OnActivation((context, instance) =>
        {
            var broker = context.Kernel.Get<IEventBroker>();
            broker.Register(instance);
            lock (RegisteredOn)
            {
                RegisteredOn.Remove(instance);
                RegisteredOn.Add(instance, broker);
            }
        });

        return syntax.OnDeactivation((context, instance) =>
        {
            IEventBroker broker;
            lock (RegisteredOn)
            {
                if (!RegisteredOn.TryGetValue(instance, out broker))
                {
                    return;
                }

                RegisteredOn.Remove(instance);
            }

            broker.Unregister(instance);
        });
    }
}
