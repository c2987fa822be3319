/*
 * Registers the Ninject bindings for document delivery: a generated deliverer factory, the
 * deliverer itself, output and post-output strategies, six document savers and the save options
 * applier. Everything is transient, so each resolution yields a new instance.
 */
using Appccelerate.EventBroker;
using Ninject;
using Ninject.Extensions.AppccelerateEventBroker;
using Ninject.Extensions.Factory;
using Ninject.Modules;
using Melrotra.Dcml.Delivering;
using Melrotra.Dcml.Delivering.Download;
using Melrotra.Dcml.Delivering.SaveAs;
using Melrotra.Dcml.Delivering.Saving;

namespace Melrotra.EdcServer.WindowsService.Delivering
{
    public class DocumentDelivererModule : NinjectModule
    {
        public override void Load()
        {
            // The generated factory passes the arguments of its Create method to the new deliverer
            // through the named custom instance provider; being transient, each Create call gives
            // a fresh deliverer.
            Bind<IDocumentDelivererFactory>().ToFactory(() => new TypeMatchingArgumentInheritanceInstanceProvider()).InTransientScope();

            // Each deliverer instance is registered on the global event broker when it is created.
            Bind<IDocumentDeliverer>().To<DocumentDeliverer>().InTransientScope().RegisterOnGlobalEventBroker();
            // Two IOutputStrategy bindings exist, so these are meant to be resolved together as a
            // collection rather than singly.
            Bind<IOutputStrategy>().To<SaveAsOutputStrategy>().InTransientScope();
            Bind<IOutputStrategy>().To<DownloadOutputStrategy>().InTransientScope().OnActivation(
                (context, strategy) =>
                {
                    // Every activated download strategy is registered on the kernel's event broker
                    // so it can take part in broker events.
                    var eventBroker = context.Kernel.Get<IEventBroker>();
                    eventBroker.Register(strategy);
                });
            Bind<IPostOutputStrategy>().To<SaveAsPostOutputStrategy>().InTransientScope();
            // Six IDocumentSaver bindings follow; resolving them as a collection yields one saver
            // per format.
            Bind<IDocumentSaver>().To<Pdf15Saver>().InTransientScope();
            Bind<IDocumentSaver>().To<PdfA1bSaver>().InTransientScope();
            Bind<IDocumentSaver>().To<Docx2010Saver>().InTransientScope();
            Bind<IDocumentSaver>().To<Docx2007Saver>().InTransientScope();
            Bind<IDocumentSaver>().To<Dotx2010Saver>().InTransientScope();
            Bind<IDocumentSaver>().To<Dotx2007Saver>().InTransientScope();
            Bind<ISaveOptionsApplier>().To<SaveOptionsApplier>().InTransientScope();
        }
    }
}
