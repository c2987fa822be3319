/*
 * Builds the application's Ninject kernel before the application starts. Start registers the
 * per-request module and the Ninject HTTP module, then hands CreateKernel to the static
 * Bootstrapper, which calls it to produce the kernel. CreateKernel adds the kernel's own
 * infrastructure bindings, and RegisterServices then loads the feature modules that bind logging,
 * file system, configuration and upload services. Stop shuts the same bootstrapper down.
 */
[assembly: WebActivatorEx.PreApplicationStartMethod(typeof(Melrotra.EdcServer.SolutionUploadService.App_Start.NinjectWebCommon), "Start")]

namespace Melrotra.EdcServer.SolutionUploadService.App_Start
{
    using System;
    using System.Web;
    using Appccelerate.IO;
    using Appccelerate.IO.Access;
    using Microsoft.Web.Infrastructure.DynamicModuleHelper;
    using Ninject;
    using Ninject.Extensions.Interception;
    using Ninject.Extensions.TypeAssemblyVersionInformation;
    using Ninject.Web;
    using Ninject.Web.Common;
    using Melrotra.Compression;
    using Melrotra.Configuration;
    using Melrotra.EdcServer.Common;
    using Melrotra.EdcServer.SolutionUploadService.SolutionUpload;
    using Melrotra.IO;
    using Melrotra.IO.PathResolving;
    using Melrotra.IO.PathResolving.Resolving;
    using Melrotra.Logging;

    public static class NinjectWebCommon
    {
        /// <summary>
        /// Held statically so that Start and Stop act on the same bootstrapper and kernel.
        /// </summary>
        private static readonly Bootstrapper Bootstrapper = new Bootstrapper();

        public static void Start()
        {
            DynamicModuleUtility.RegisterModule(typeof(OnePerRequestHttpModule));
            DynamicModuleUtility.RegisterModule(typeof(Ninject.Web.Common.NinjectHttpModule));
            Bootstrapper.Initialize(CreateKernel);
        }

        public static void Stop()
        {
            Bootstrapper.ShutDown();
        }
        
        private static IKernel CreateKernel()
        {
            var kernel = new MelrotraKernel();
            try
            {
                kernel.Bind<Func<IKernel>>().ToMethod(ctx => () => new Bootstrapper().Kernel);
                kernel.Bind<IHttpModule>().To<HttpApplicationInitializationHttpModule>();

                RegisterServices(kernel);
                return kernel;
            }
            catch
            {
                // If any binding or module load throws, the half-built kernel is disposed before
                // the exception propagates, so the bootstrapper never receives it.
                kernel.Dispose();
                throw;
            }
        }

        private static void RegisterServices(IKernel kernel)
        {
            // Modules load in the listed order into this one kernel.
            kernel.Load(
                new WebModule(),
                new LinFuModule(),
                new LoggerModule(),
                new TypeBasedVersionModule<SolutionUploadServiceModule>(),
                new FileSystemModule(),
                new EdcServerCommonModule(),
                new SolutionUploadServiceModule(),
                new EnvironmentFolderModule());
        }
    }
}
