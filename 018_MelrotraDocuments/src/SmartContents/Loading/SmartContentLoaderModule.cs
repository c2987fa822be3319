/*
 * Binds ISmartContentFileLoader to SmartContentFileLoader in transient scope, so each resolution
 * creates a new loader. The binding is registered on the global event broker.
 */
namespace Melrotra.Documents.SmartContents.Loading
{
    using global::Ninject.Extensions.AppccelerateEventBroker;
    using global::Ninject.Extensions.Factory;
    using global::Ninject.Modules;

    public class SmartContentLoaderModule : NinjectModule
    {
        public override void Load()
        {
            this.Bind<ISmartContentFileLoader>().To<SmartContentFileLoader>().InTransientScope().RegisterOnGlobalEventBroker();
        }
    }
}
