// Stand-in for Microsoft.Web.Infrastructure, which no package registry serves: only the members this project calls.
using System;
using System.Web;

namespace Microsoft.Web.Infrastructure.DynamicModuleHelper
{
    public static class DynamicModuleUtility
    {
        /// <summary>Adds an HTTP module to every application instance; call it before the application starts.</summary>
        public static void RegisterModule(Type moduleType) => HttpApplication.RegisterModule(moduleType);
    }
}
