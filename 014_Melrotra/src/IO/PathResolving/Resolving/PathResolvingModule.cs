/*
 * Registers a Ninject factory for IPathResolverFactory and binds the path resolver and two
 * shortcut resolvers. Each binding is limited by WhenRequestedByFeatureFactory to that factory
 * type and is created anew per request.
 */
using System;
using Ninject.Extensions.Factory;
using Ninject.Features;
using Ninject.Modules;

namespace Melrotra.IO.PathResolving.Resolving
{
    public class PathResolvingModule : NinjectModule
    {
        private static readonly Type FeatureType = typeof(IPathResolverFactory);

        public override void Load()
        {
            Bind<IPathResolverFactory>().ToFactory(() => new TypeMatchingArgumentInheritanceInstanceProvider()).InTransientScope();

            Bind<IPathResolver>().To<PathResolver>().WhenRequestedByFeatureFactory(FeatureType).InTransientScope();
            // Two bindings for the same interface let PathShortcutReplacer receive both resolvers
            // through its IEnumerable parameter.
            Bind<IPathShortcutResolver>().To<CustomShortcutResolver>().WhenRequestedByFeatureFactory(FeatureType).InTransientScope();
            Bind<IPathShortcutResolver>().To<SystemShortcutResolver>().WhenRequestedByFeatureFactory(FeatureType).InTransientScope();
        }
    }
}
