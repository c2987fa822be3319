/*
 * Registers two ways to get the caller's address. Ninject prefers the conditional WCF binding
 * whenever an operation context exists and otherwise resolves the HttpContext one.
 */
namespace Melrotra.EdcServer.Common
{
    using System.ServiceModel;

    using Ninject.Modules;

    public class EdcServerCommonModule : NinjectModule
    {
        public override void Load()
        {
            this.Bind<ICallerAddressRetriever>().To<HttpContextCallerAddressRetriever>().InTransientScope();
            this.Bind<ICallerAddressRetriever>().To<OperationContextCallerAddressRetriever>().When( x => OperationContext.Current != null ).InTransientScope();
        }
    }
}
