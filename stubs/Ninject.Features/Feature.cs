// Stand-in for the Ninject.Features library, which no package registry serves: only the members this project calls.
using System.Collections.Generic;
using System.Linq;
using Ninject.Modules;

namespace Ninject.Features
{
    /// <summary>
    /// A group of modules that makes one feature work, together with the features and the kernel
    /// extensions it needs. <see cref="FeatureModuleLoader"/> loads it.
    /// </summary>
    public abstract class Feature
    {
        public abstract IEnumerable<INinjectModule> Modules { get; }

        public virtual IEnumerable<Feature> NeededFeatures => Enumerable.Empty<Feature>();

        public virtual IEnumerable<INinjectModule> NeededExtensions => Enumerable.Empty<INinjectModule>();
    }
}
