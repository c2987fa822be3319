/*
 * Binds a factory for document processors and a transient DocumentProcessor, which is registered
 * on the global event broker and passed to NinjectScopes.DefinesDocumentScope.
 */
namespace Melrotra.Documents.DocumentProcessing
{
    using Ninject.Extensions.AppccelerateEventBroker;
    using Ninject.Extensions.Factory;
    using Ninject.Modules;

    public class DocumentProcessorModule : NinjectModule
    {
        public override void Load()
        {
            Bind<IDocumentProcessorFactory>().ToFactory(() => new TypeMatchingArgumentInheritanceInstanceProvider()).InTransientScope();
            Melrotra.NinjectScopes.DefinesDocumentScope(Bind<IDocumentProcessor>().To<DocumentProcessor>().InTransientScope().RegisterOnGlobalEventBroker());
        }
    }
}
