/*
 * Adds a fluent Ninject binding step that registers each newly activated instance with the
 * kernel's shared IEventBroker.
 */
using Ninject;
using Ninject.Syntax;

using Appccelerate.EventBroker;

namespace Melrotra.EdcServer.TestClient
{
    public static class EventBrokerExtensionMethods
    {
        public static IBindingOnSyntax<T> OnActivationRegisterOnEventBroker<T>(this IBindingNamedWithOrOnSyntax<T> syntax)
        {
            return syntax.OnActivation((context, instance) => context.Kernel.Get<IEventBroker>().Register(instance));
        }
    }
}
