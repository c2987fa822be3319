/*
 * Registers the order cleaner and three clean-up steps with Ninject, each created anew for every
 * resolution.
 */
using Ninject;
using Ninject.Modules;
using Melrotra.EdcServer.WindowsService.Cleaners.Steps;
using Melrotra.EdcServer.WindowsService.Orders;

namespace Melrotra.EdcServer.WindowsService.Cleaners
{
    /// <summary>
    /// Defines the bindings for the cleaners.
    /// </summary>
    public class CleanersModule : NinjectModule
    {
        /// <inheritdoc />
        public override void Load()
        {
            Bind<IOrderCleaner>().To<OrderCleaner>().InTransientScope();
            // The three ICleanUpStep bindings form a multi-binding, so a request for
            // IEnumerable<ICleanUpStep>, as in CleanUpJob's constructor, receives all three steps.
            Bind<ICleanUpStep>().To<OrdersCleanUpStep>().InTransientScope();
            Bind<ICleanUpStep>().To<OrderRemainsCleanUpStep>().InTransientScope();
            Bind<ICleanUpStep>().To<TemporaryDirectoryCleanUpStep>().InTransientScope();
        }
    }
}
