/*
 * Registers the Ninject.Web HTTP module dynamically before the application starts, so the module
 * is in place for every request without web.config entries.
 */
[assembly: System.Web.PreApplicationStartMethod(typeof(Melrotra.EdcServer.SolutionUploadService.App_Start.NinjectWeb), "Start")]
namespace Melrotra.EdcServer.SolutionUploadService.App_Start
{
    using Microsoft.Web.Infrastructure.DynamicModuleHelper;

    using Ninject.Web;

    public static class NinjectWeb
    {
        public static void Start()
        {
            DynamicModuleUtility.RegisterModule(typeof(NinjectHttpModule));
        }
    }
}
