/*
 * Binds the loader interface to UserPropertiesLoader and the factory interface to a generated
 * factory. Both are transient, so each request gets a new instance.
 */
using Ninject.Extensions.Factory;
using Ninject.Modules;

namespace Melrotra.UserProperties.Loading
{
    public class UserPropertiesLoaderModule : NinjectModule
    {
        public override void Load()
        {
            this.Bind<IUserPropertiesLoaderFactory>().ToFactory(() => new TypeMatchingArgumentInheritanceInstanceProvider()).InTransientScope();
            this.Bind<IUserPropertiesLoader>().To<UserPropertiesLoader>().InTransientScope();
        }
    }
}
