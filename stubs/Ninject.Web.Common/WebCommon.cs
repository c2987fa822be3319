// Stand-in for Ninject.Web.Common, which no package registry serves: only the members this project calls.
using System;
using System.Web;
using Ninject.Activation.Caching;
using Ninject.Modules;

namespace Ninject.Web.Common
{
    /// <summary>Holds the one kernel of the web application.</summary>
    public class Bootstrapper
    {
        private static IKernel kernel;

        public IKernel Kernel => kernel;

        public void Initialize(Func<IKernel> createKernel) => kernel = createKernel();

        public void ShutDown()
        {
            kernel?.Dispose();
            kernel = null;
        }
    }

    /// <summary>Initializes every <see cref="IHttpModule"/> that the kernel binds with the application.</summary>
    public class NinjectHttpModule : IHttpModule
    {
        public void Init(HttpApplication application)
        {
            foreach (var module in new Bootstrapper().Kernel.GetAll<IHttpModule>())
            {
                module.Init(application);
            }
        }

        public void Dispose()
        {
        }
    }

    /// <summary>Injects the application instance.</summary>
    public class HttpApplicationInitializationHttpModule : IHttpModule
    {
        private readonly Func<IKernel> kernel;

        public HttpApplicationInitializationHttpModule(Func<IKernel> kernel) => this.kernel = kernel;

        public void Init(HttpApplication application) => kernel().Inject(application);

        public void Dispose()
        {
        }
    }

    /// <summary>Releases, when a request ends, the objects that were scoped to it.</summary>
    public class OnePerRequestHttpModule : IHttpModule
    {
        public void Init(HttpApplication application)
        {
            application.EndRequest += (sender, e) => new Bootstrapper().Kernel?.Components.Get<ICache>().Clear(((HttpApplication)sender).Context);
        }

        public void Dispose()
        {
        }
    }

    /// <summary>The web bindings: nothing here asks for more than the modules above.</summary>
    public class WebModule : NinjectModule
    {
        public override void Load()
        {
        }
    }
}
