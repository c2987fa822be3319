/*
 * Registers template loading services with Ninject, all in transient scope. ITemplateLoader
 * resolves to TemplateLoader, which is registered on the global event broker so its published
 * template-loaded events reach subscribers. The factory interfaces are generated by the factory
 * extension. Each named loader binding is tied to the factory method of the same name, so calling
 * a factory method yields the matching loader type.
 */
using Appccelerate.EventBroker.Handlers;
using Ninject.Extensions.AppccelerateEventBroker;
using Ninject.Extensions.Factory;
using Ninject.Modules;

namespace Melrotra.Documents.Templates.Loading
{
    /// <summary>
    ///    Module for injecting required services for template loading..
    /// </summary>
    public class TemplateLoaderModule : NinjectModule
    {
        /// <summary>
        ///    Loads a module into the kernel.
        /// </summary>
        public override void Load()
        {
            // This factory is given a custom instance provider, unlike the other two factories,
            // which use the default one.
            this.Bind<ITemplateLoaderFactory>()
                .ToFactory(() => new TypeMatchingArgumentInheritanceInstanceProvider())
                .InTransientScope();

            // Transient scope creates a new loader on each resolution, and each such instance is
            // registered with the event broker.
            this.Bind<ITemplateLoader>()
                .To<TemplateLoader>()
                .InTransientScope()
                .RegisterOnGlobalEventBroker<TemplateLoader>();

            this.Bind<ITemplateFileLoaderFactory>().ToFactory().InTransientScope();

            this.Bind<ITemplateContentLoaderFactory>().ToFactory().InTransientScope();

            // Three ITemplateFileLoader bindings coexist; the name taken from each factory method
            // is what tells them apart when the factory resolves one.
            this.Bind<ITemplateFileLoader>().To<MasterTemplateFileLoader>().InTransientScope()
                .NamedLikeFactoryMethod((ITemplateFileLoaderFactory f) => f.GetMasterTemplateFileLoader());

            this.Bind<ITemplateFileLoader>().To<SmartTemplateFileLoader>().InTransientScope()
                .NamedLikeFactoryMethod((ITemplateFileLoaderFactory f) => f.GetSmartTemplateFileLoader());

            this.Bind<ITemplateFileLoader>().To<WordTemplateFileLoader>().InTransientScope()
                .NamedLikeFactoryMethod((ITemplateFileLoaderFactory f) => f.GetWordTemplateFileLoader());

            this.Bind<ITemplateContentLoader>().To<SmartTemplateContentLoader>().InTransientScope()
                .NamedLikeFactoryMethod((ITemplateContentLoaderFactory f) => f.GetSmartTemplateContentLoader());

            this.Bind<ITemplateContentLoader>().To<MasterTemplateContentLoader>().InTransientScope()
                .NamedLikeFactoryMethod((ITemplateContentLoaderFactory f) => f.GetMasterTemplateContentLoader());

        }
    }
}
