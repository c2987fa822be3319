/*
 * Binds the temporary file factory, informer and saver, all transient, so each resolution gets a
 * new instance. The factory comes from Ninject's factory extension, with
 * TypeMatchingArgumentInheritanceInstanceProvider as its instance provider.
 */
using Ninject.Extensions.Factory;
using Ninject.Modules;
using Melrotra.Dcml.TemporaryFile.Informing;
using Melrotra.Dcml.TemporaryFile.Saving;

namespace Melrotra.Dcml.TemporaryFile
{
    public class TemporaryFileModule : NinjectModule
    {
        public override void Load()
        {
            Bind<ITemporaryFileFactory>()
                .ToFactory(() => new TypeMatchingArgumentInheritanceInstanceProvider())
                .InTransientScope();
            Bind<ITemporaryFileInformer>().To<TemporaryFileInformer>().InTransientScope();
            Bind<ITemporaryFileSaver>().To<TemporaryFileSaver>().InTransientScope();
        }
    }
}
