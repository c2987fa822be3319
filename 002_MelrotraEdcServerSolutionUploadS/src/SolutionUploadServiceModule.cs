/*
 * Ninject module that binds the upload service's configuration, path and updater abstractions to
 * their implementations. Each binding is in transient scope, so every resolution gets a new
 * instance.
 */
using Ninject.Modules;
using Melrotra.Configuration;
using Melrotra.EdcServer.SolutionUploadService.SolutionUpload;
using Melrotra.IO.PathResolving;
using Melrotra.IO.PathResolving.Resolving;

namespace Melrotra.EdcServer.SolutionUploadService
{
    public class SolutionUploadServiceModule : NinjectModule
    {
        public override void Load()
        {
            this.Bind<ISolutionDirectoryPathProvider>().To<SolutionDirectoryPathProvider>().InTransientScope();
            this.Bind<IWebConfigurationReader>().To<WebConfigurationReader>().InTransientScope();
            this.Bind<IApplicationConfigurationReader>().To<ApplicationConfigurationReader>().InTransientScope();
            this.Bind<ISolutionUpdater>().To<SolutionUpdater>().InTransientScope();
            this.Bind<IPathResolver>().To<PathResolver>().InTransientScope();
            // Two bindings are registered for IPathShortcutResolver, so a consumer asking for all
            // of them receives both the custom and the system resolver.
            this.Bind<IPathShortcutResolver>().To<CustomShortcutResolver>().InTransientScope();
            // System shortcuts (%localappdata%, ...) through the environment folder that NinjectWebCommon loads.
            this.Bind<IPathShortcutResolver>().To<SystemShortcutResolver>().InTransientScope();
        }
    }
}
