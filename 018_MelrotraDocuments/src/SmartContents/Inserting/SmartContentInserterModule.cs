/*
 * Registers the smart content inserting services with Ninject, all in transient scope, so each
 * resolution gets a new instance and no inserter state is shared between callers. The loader
 * factory's two methods are tied by name to the Owc and Docx loader bindings. The contents loader
 * is also registered on the global event broker.
 */
using Ninject.Extensions.Factory;
using Ninject.Extensions.AppccelerateEventBroker;
using Ninject.Modules;

namespace Melrotra.Documents.SmartContents.Inserting
{
    public class SmartContentInserterModule : NinjectModule
    {
        public override void Load()
        {
            this.Bind<ISmartContentInserterFactory>().ToFactory(
                () => new TypeMatchingArgumentInheritanceInstanceProvider()).InTransientScope();

            this.Bind<ISmartContentInserter>().To<SmartContentInserter>().InTransientScope();

            this.Bind<ISmartContentsLoader>().To<SmartContentsLoader>().InTransientScope().RegisterOnGlobalEventBroker();
            this.Bind<ISmartContentLoaderFactory>().ToFactory().InTransientScope();
            this.Bind<ISmartContentLoader>().To<OwcSmartContentLoader>().InTransientScope().NamedLikeFactoryMethod((ISmartContentLoaderFactory f) => f.GetOwcSmartContentLoader());
            this.Bind<ISmartContentLoader>().To<DocxSmartContentLoader>().InTransientScope().NamedLikeFactoryMethod((ISmartContentLoaderFactory f) => f.GetDocxSmartContentLoader());
        }
    }
}
