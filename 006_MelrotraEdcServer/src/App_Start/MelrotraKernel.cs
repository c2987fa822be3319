/*
 * Hooks Ninject into the ASP.NET pipeline before the application starts: the two assembly
 * attributes run NinjectWeb.Start and NinjectWebCommon.Start. The second registers the per-request
 * and Ninject HTTP modules, then hands CreateKernel to the shared Bootstrapper. CreateKernel
 * builds a MelrotraKernel, adds two base bindings and loads the service modules. Stop shuts down
 * that same Bootstrapper, so it belongs after Start.
 */
#region Using Directives

using System;
using System.Web;
using Microsoft.Web.Infrastructure.DynamicModuleHelper;
using Ninject;
using Ninject.Extensions.TypeAssemblyVersionInformation;
using Ninject.Extensions.Wcf;
using Ninject.Web;
using Ninject.Web.Common;
using Melrotra.EdcServer.Common;
using Melrotra.Logging;

#endregion

[assembly: System.Web.PreApplicationStartMethod(typeof(Melrotra.EdcServer.App_Start.NinjectWeb), "Start")]
[assembly: WebActivatorEx.PreApplicationStartMethod(typeof(Melrotra.EdcServer.App_Start.NinjectWebCommon), "Start")]

namespace Melrotra.EdcServer.App_Start
{
  public static class NinjectWeb
  {
    public static void Start()
    {
      DynamicModuleUtility.RegisterModule(typeof(Ninject.Web.NinjectHttpModule));
    }
  }

  public static class NinjectWebCommon
  {
    private static readonly Bootstrapper Bootstrapper = new Bootstrapper();

    public static void Start()
    {
      DynamicModuleUtility.RegisterModule(typeof(OnePerRequestHttpModule));
      DynamicModuleUtility.RegisterModule(typeof(Ninject.Web.Common.NinjectHttpModule));
      Bootstrapper.Initialize(CreateKernel);
    }

    /// <summary>
    ///   Stops the application.
    /// </summary>
    public static void Stop()
    {
      Bootstrapper.ShutDown();
    }

    /// <summary>
    ///   Creates the kernel that will manage your application.
    /// </summary>
    /// <returns>The created kernel.</returns>
    private static IKernel CreateKernel()
    {
      var kernel = new MelrotraKernel();
      try
      {
        // Each resolved delegate creates a fresh Bootstrapper and reads its Kernel, rather than
        // capturing this local kernel.
        kernel.Bind<Func<IKernel>>().ToMethod(ctx => () => new Bootstrapper().Kernel);
        kernel.Bind<IHttpModule>().To<HttpApplicationInitializationHttpModule>();

        RegisterServices(kernel);
        return kernel;
      }
      catch
      {
        // A failure in any binding or module load disposes the half-built kernel before
        // rethrowing, so Initialize never receives it.
        kernel.Dispose();
        throw;
      }
    }

    /// <summary>
    ///   Load your modules or register your services here!
    /// </summary>
    /// <param name="kernel">The kernel.</param>
    private static void RegisterServices(IKernel kernel)
    {
      kernel.Load(new WcfModule());
      kernel.Load(new WebModule());
      kernel.Load(new LoggerModule());
      kernel.Load(new TypeBasedVersionModule<EdcServerModule>());
      kernel.Load(new EdcServerCommonModule());
      kernel.Load(new EdcServerModule());
    }
  }
}
