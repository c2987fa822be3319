/*
 * Registers the order types with Ninject: a shared InstructionDispatcher, a generated dispatcher
 * factory, and a new OrderDispatcher for each request, registered with the event broker when
 * activated.
 */
using Appccelerate.EventBroker;
using Ninject;
using Ninject.Extensions.Factory;
using Ninject.Modules;

namespace Melrotra.EdcServer.WindowsService.Orders
{
    public class OrdersModule : NinjectModule
    {
        public override void Load()
        {
            Bind<InstructionDispatcher>().ToSelf().InSingletonScope();

            Bind<IOrderDispatcherFactory>().ToFactory().InTransientScope();
            Bind<IOrderDispatcher>().To<OrderDispatcher>().InTransientScope().OnActivation((context, dispatcher) => context.Kernel.Get<IEventBroker>().Register(dispatcher)).DefinesSolutionScope();

            // Both interfaces resolve to one shared depot, which is also registered with the
            // broker.
            Bind<IOrderStateDepot, IStrictOrderStateDepot>().To<OrderStateDepot>().InSingletonScope().OnActivation((context, instance) => context.Kernel.Get<IEventBroker>().Register(instance));
        }
    }
}
