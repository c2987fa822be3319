/*
 * Binds the loader to SolutionPropertiesLoader and its factory interface to a Ninject-generated
 * factory; both are transient, giving a new instance each time.
 */
using Ninject.Extensions.Factory;
using Ninject.Modules;
using Ninject.Syntax;

namespace Melrotra.SolutionProperties
{
    public class SolutionPropertiesLoaderModule : NinjectModule
    {
        public override void Load()
        {
            Bind<ISolutionPropertiesLoaderFactory>().ToFactory(() => new TypeMatchingArgumentInheritanceInstanceProvider()).InTransientScope();
            Bind<ISolutionPropertiesLoader>().To<SolutionPropertiesLoader>().InTransientScope();
        }
    }
}
